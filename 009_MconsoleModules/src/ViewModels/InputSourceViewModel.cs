using DevOperate;
using Mconsole.Commom.MVVM;
using Mconsole.Modules.Models.FunctionModule;
using Prism.Commands;
using Prism.Events;
using Prism.Regions;
using System.Collections.ObjectModel;
using System.Timers;

namespace Mconsole.Modules.ViewModels {
    /// <summary>
    /// Input source page: holds the analog, AES and Dante source lists and the gain, delay and mode
    /// commands for each source.
    /// </summary>
    public class InputSourceViewModel : FunctionViewModelBase {
        private ObservableCollection<InPutSourceModel> analogList;
        private ObservableCollection<InPutSourceModel> aes_BUList;
        private ObservableCollection<InPutSourceModel> danteList;
        private ObservableCollection<ProInSrc> modelList;
        private bool danteEnable;
        private bool modelEnable;
        private bool aesEnable;
        /// <summary>
        /// Unsigned, so the number of Dante columns cannot be negative.
        /// </summary>
        private uint danteColumns;
        private bool danteVisible;
        private bool isdelaybypassvisible;

        /// <summary>
        /// Each command takes the model of the row it acts on, so one command serves every channel.
        /// </summary>
        public DelegateCommand<ProDelay> DelayCommand { get; }
        public DelegateCommand<ProGain> GainCommand { get; }
        public DelegateCommand<ProInSrc> SetingModelCommand { get; }
        public DelegateCommand<InPutSourceModel> LostFocusCommand { get; }
        public DelegateCommand<InPutSourceModel> MouseDoubleCommand { get; }
        /// <summary>
        /// Replacing the whole list raises a change notice. Adding or removing items is reported by
        /// the ObservableCollection itself.
        /// </summary>
        public ObservableCollection<InPutSourceModel> AnalogList {
            get {
                return analogList;
            }
            set {
                analogList = value;
                RaisePropertyChanged();
            }
        }
        public ObservableCollection<InPutSourceModel> AES_BUList {
            get {
                return aes_BUList;
            }
            set {
                aes_BUList = value;
                RaisePropertyChanged();
            }
        }
        public ObservableCollection<InPutSourceModel> DanteList {
            get {
                return danteList;
            }
            set {
                danteList = value;
                RaisePropertyChanged();
            }
        }
        public ObservableCollection<ProInSrc> ModelList {
            get {
                return modelList;
            }
            set {
                modelList = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Enable flags are kept apart from the visibility flags, so a group can stay visible while
        /// greyed out.
        /// </summary>
        public bool DanteEnable {
            get {
                return danteEnable;
            }
            set {
                danteEnable = value;
                RaisePropertyChanged();
            }
        }
        public bool ModelEnable {
            get {
                return modelEnable;
            }
            set {
                modelEnable = value;
                RaisePropertyChanged();
            }
        }
        public bool AESEnable {
            get {
                return aesEnable;
            }
            set {
                aesEnable = value;
                RaisePropertyChanged();
            }
        }
        public uint DanteColumns {
            get {
                return danteColumns;
            }
            set {
                danteColumns = value;
                RaisePropertyChanged();
            }
        }
        /// <summary>
        /// Separate from DanteEnable: this one hides the Dante group rather than disabling it.
        /// </summary>
        public bool DanteVisible { 
            get { return danteVisible; } 
            set { danteVisible = value; RaisePropertyChanged(); } 
        }
        public bool IsDelayBypassVisible { 
            get { return isdelaybypassvisible; }
            set { isdelaybypassvisible = value; RaisePropertyChanged(); }
        }
        public override void CreateData() {
            
        }
        public override void Dispose() {
            
        }
        // 私有方法及其它
        /// <summary>
        /// 双击事件！
        /// </summary>
        /// <param name="model"></param>
        private void MouseDoubleAction(InPutSourceModel model) { }

        private void LostFocusAction(InPutSourceModel model) { }
        /// <summary>
        /// 延时设置
        /// </summary>
        /// <param name="value"></param>
        private void DelayTextBoxChange_Click(ProDelay value) {
            
        }
        /// <summary>
        /// 增益设置
        /// </summary>
        /// <param name="value"></param>
        private void GainTextBoxChange_Click(ProGain value) {
            
        }
        /// <summary>
        /// 标志选择事件
        /// </summary>
        /// <param name="value"></param>
        private void SetingModel_Click(ProInSrc value) {
        }

        private void ModeUpdataToIsItemEable(InSrc value) {
            
        }

        /// <summary>
        /// 16位字符串转数字，（取最后两位）
        /// </summary>
        /// <param name="str">字符串</param>
        /// <returns></returns>
        private string StringaToNumber(string str) {
            return string.Empty;
        }
        private void Timer_Event(object sender, ElapsedEventArgs e) {
        }
    }
}
