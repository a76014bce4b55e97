/*
 * Backs a loading dialog with a percentage value and a status text that other code updates while
 * work runs. It can also close itself after a short pause.
 */
using Mconsole.Commom.Resource.Lang;
using Prism.Events;
using Prism.Regions;
using Prism.Services.Dialogs;
using System.Threading.Tasks;

namespace Mconsole.Modules.ViewModels
{
    public class LoadingCircleViewModel : WinViewModelBase
    {
        #region 进度条
        public int Max { get; set; }

        public int value { get; set; }

        private int _currentValue;
        /// <summary>
        /// Progress in percent, written by the running operation (from any thread).
        /// </summary>
        public int CurrentValue
        {
            get { return _currentValue; }
            // Raises PropertyChanged on every assignment, even when the value is unchanged, unlike
            // SetProperty.
            set { _currentValue = value; RaisePropertyChanged(); }
        }

        private string _printText;
        /// <summary>
        /// The step or outcome shown under the bar.
        /// </summary>
        public string printText
        {
            get { return _printText; }
            set { _printText = value; RaisePropertyChanged(); }
        }
        #endregion

        private readonly IEventAggregator _eventAggregator;

        private SubscriptionToken _token;

        public LoadingCircleViewModel(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
        }
        private void CloseDialog()
        {
            OKBtnEnable = false;
            CancelBtnEnable = false;
            this.Title = ResourceManager.GetSysResource("关闭中", CurrentLanguage.ResoureceKey, "OperaterResource");
            // The buttons are disabled and the title changed first. The method then waits 500 ms
            // on a pool thread and requests closing with an empty DialogResult from that thread.
            Task.Run(() => { Task.Delay(500).Wait(); }).ContinueWith(c => { RaiseRequestClose(new DialogResult()); });
        }
    }
}
