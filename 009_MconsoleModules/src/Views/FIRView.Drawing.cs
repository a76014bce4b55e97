using Mconsole.Modules.Models.FIR;
using System.Collections.ObjectModel;

namespace Mconsole.Modules.Views
{
    public partial class FIRView
    {
        /// <summary>
        /// Sets up the panel's FIR chart on the ±12 dB scale with no curve yet: the drawing only,
        /// the curves come as FIRChartModel series in its FIRData.
        /// </summary>
        private void InitDrawing()
        {
            firChart.Decibel = "12";
            firChart.FIRData = new ObservableCollection<FIRChartModel>();
        }
    }
}
