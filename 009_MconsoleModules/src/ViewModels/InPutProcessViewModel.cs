/*
 * Holds one input channel's priority block and three selection strings for binding, each raising
 * PropertyChanged when set; CreateData loads the block from the device data after the base setup.
 */
using DevOperate;
using System.Collections.ObjectModel;

namespace Mconsole.Modules.ViewModels
{
    /// <summary>
    /// Input priority and switching view model of one input channel.
    /// </summary>
    public class InPutProcessViewModel : ProcessViewModelBase
    {
        public InPutProcessViewModel()
        {
        }
        private string _primarySel;
        public string PrimarySel
        {
            get { return _primarySel; }
            // There is no equality check, so a bound view is notified even when the same string is
            // written again; the other setters behave alike.
            set
            {
                _primarySel = value;
                RaisePropertyChanged();
            }
        }

        private string _secondarySel;
        public string SecondarySel
        {
            get { return _secondarySel; }
            set
            {
                _secondarySel = value;
                RaisePropertyChanged();
            }
        }

        private string _thirdSel;
        public string ThirdSel
        {
            get { return _thirdSel; }
            set
            {
                _thirdSel = value;
                RaisePropertyChanged();
            }
        }
        private ProPriority_Input _models;
        public ProPriority_Input Models
        {
            get { return _models; }
            set
            {
                _models = value;
                RaisePropertyChanged();
            }
        }
        private bool _modeVisible;

        public bool ModeVisible
        {
            get { return _modeVisible; }
            set { _modeVisible = value;RaisePropertyChanged(); }
        }
        private ObservableCollection<ComboxItem> CobList { get; set; }
        /// <summary>
        /// Assigning through Models rather than its field raises PropertyChanged, so views bound to
        /// the block pick it up once CreateData has run.
        /// </summary>
        public override void CreateData()
        {
            base.CreateData();
            // The device's priority input block of this channel.
            Models = ChannelBlock(CurMess?.PriorityInputList);
        }
    }
}
