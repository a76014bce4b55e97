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

        public List<EQPoint> PointList => Points?.Select(p => new EQPoint { X = p.X, Y = p.Y, Key = Key }).ToList();
    }
}
