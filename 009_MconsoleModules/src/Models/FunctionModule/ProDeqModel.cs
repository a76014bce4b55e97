using DevOperate;
using Prism.Mvvm;
using System.Web.Script.Serialization;
using System.Windows;
using System.Windows.Media;

namespace Mconsole.Modules.Models.FunctionModule
{
    /// <summary>
    /// Pairs an EQ value with the points drawn for it on a chart.
    /// </summary>
    public class ProDeqModel : BindableBase
    {
        private ProDeq _Deq;
        private PointCollection _points;

        /// <summary>
        /// The channel key, the band's index in it and its mode (Island, Bass, Parametric).
        /// </summary>
        public string Key { get; set; }
        public int Value { get; set; }
        public string Mode { get; set; }

        public ProDeq Deq
        {
            get { return _Deq; }
            set { SetProperty(ref _Deq, value); }
        }

        /// <summary>
        /// Excluded from JavaScriptSerializer output, since the points are for display only.
        /// </summary>
        [ScriptIgnore]
        public PointCollection Points
        {
            get { return _points; }
            set { SetProperty(ref _points, value); }
        }
    }
}
