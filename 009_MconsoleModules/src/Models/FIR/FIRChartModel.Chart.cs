using Calvonia.Modules.Views.Control;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;

namespace Mconsole.Modules.Models.FIR
{
    /// <summary>
    /// The names FIRChart draws a series by: its key names the curve, its brush colours it and its
    /// points are the curve.
    /// </summary>
    public partial class FIRChartModel
    {
        public string ChannelName => Key;

        public Color LineColor => (LineBrush as SolidColorBrush)?.Color ?? Colors.White;

        /// <summary>
        /// Built once per Points array (the chart reads it point by point).
        /// </summary>
        public List<EQPoint> PointList
        {
            get
            {
                if (!ReferenceEquals(_pointListOf, Points))
                {
                    _pointListOf = Points;
                    _pointList = Points?.Select(p => new EQPoint { X = p.X, Y = p.Y, Key = Key }).ToList();
                }
                return _pointList;
            }
        }
        private System.Windows.Point[] _pointListOf;
        private List<EQPoint> _pointList;
    }
}
