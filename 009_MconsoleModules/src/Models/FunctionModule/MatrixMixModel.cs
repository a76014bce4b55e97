/*
 * A bindable model for one matrix-mixer row that holds the device's mixer object, a visibility
 * flag and the row's cells. Unlike the first two, the cell collection is an auto-property, so
 * replacing it sends no change notification.
 */
using Calvonia.Modules.Generator;
using DevOperate;
using System.Collections.ObjectModel;

namespace Mconsole.Modules.Models.FunctionModule
{
    public class MatrixMixModel : FunctionModelBase
    {
        private ProMixer _mixerValue;
        private bool _Visible;

        public ProMixer MixerValue
        {
            get { return _mixerValue; }
            set { SetProperty(ref _mixerValue, value); }
        }

        public bool Visible
        {
            get { return _Visible; }
            set { SetProperty(ref _Visible, value); }
        }

        /// <summary>The row's crosspoint cells, one per column.</summary>
        public ObservableCollection<MixerChannelControl> MixerChannelCollection { get; set; }
    }
}
