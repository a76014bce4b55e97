/*
 * Builds the device's input panel from the current device message, with one analog row per input
 * gain key carrying its channel name, delay block, meter block and editable gain and delay text.
 * CreateData hooks each row's gain block to GainShown and asks the device to read it, so later
 * changes to that block rewrite the row's text; Dispose removes those hooks. Typed gain and delay
 * text is parsed with the invariant culture, written into the row's block and sent.
 * Double-clicking a row's name unlocks it, and leaving the box locks it again and sends the name.
 * Picking a source in ModelList makes it the only enabled one and sends it.
 */
using DevOperate;
using Mconsole.Commom.MVVM;
using Mconsole.Modules.Models.FunctionModule;
using Prism.Commands;
using Prism.Events;
using Prism.Regions;
using Mconsole.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Timers;

namespace Mconsole.Modules.ViewModels {
    public class InputSourceViewModel : FunctionViewModelBase {
        private ObservableCollection<InPutSourceModel> analogList;
        private ObservableCollection<InPutSourceModel> aes_BUList;
        private ObservableCollection<InPutSourceModel> danteList;
        private ObservableCollection<ProInSrc> modelList;
        private bool danteEnable;
        private bool modelEnable;
        private bool aesEnable;
        private uint danteColumns;
        private bool danteVisible;
        private bool isdelaybypassvisible;

        public DelegateCommand<ProDelay> DelayCommand { get; }
        public DelegateCommand<ProGain> GainCommand { get; }
        public DelegateCommand<ProInSrc> SetingModelCommand { get; }
        /// <summary>
        /// LostFocusCommand and MouseDoubleCommand work as a pair: the double-click clears
        /// IsReadNameText, and the lost focus only acts when that flag is cleared.
        /// </summary>
        public DelegateCommand<InPutSourceModel> LostFocusCommand { get; }
        public DelegateCommand<InPutSourceModel> MouseDoubleCommand { get; }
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
        public bool DanteVisible { 
            get { return danteVisible; } 
            set { danteVisible = value; RaisePropertyChanged(); } 
        }
        public bool IsDelayBypassVisible { 
            get { return isdelaybypassvisible; }
            set { isdelaybypassvisible = value; RaisePropertyChanged(); }
        }
        /// <summary>The panel of the given channel key, on the current device's inputs.</summary>
        public InputSourceViewModel(string key) {
            Key = key;
            ChannelType = Enum_Channel_Type.In;
            DelayCommand = new DelegateCommand<ProDelay>(DelayTextBoxChange_Click);
            GainCommand = new DelegateCommand<ProGain>(GainTextBoxChange_Click);
            SetingModelCommand = new DelegateCommand<ProInSrc>(SetingModel_Click);
            LostFocusCommand = new DelegateCommand<InPutSourceModel>(LostFocusAction);
            MouseDoubleCommand = new DelegateCommand<InPutSourceModel>(MouseDoubleAction);
            CreateData();
        }

        /// <summary>
        /// One analog row per input gain of the device, with its name, delay and meter; each row
        /// asks the device for its gain, and the answer shows in the row's gain text.
        /// </summary>
        public override void CreateData() {
            // A missing CurMess falls back to an empty DevMess. Each of its lists is then guarded
            // with ?? or ?., so the panel builds with zero rows instead of throwing.
            DevMess mess = CurMess ?? new DevMess();
            // Numbers are formatted with InvariantCulture, so a gain of 3.5 shows as "3.5" in any
            // locale, and the invariant parses below read it back. Delayed stays null for a
            // channel without a delay block, and every name starts read-only.
            AnalogList = new ObservableCollection<InPutSourceModel>((mess.Gain_In_List ?? new Dictionary<string, ProGain>()).Select(item => new InPutSourceModel {
                ProName = item.Key, GainValue = item.Value, Chanel_Name = mess.In_ChannelNames?.GetValueOrDefault(item.Key),
                ProDelayValue = mess.Delay_In_List?.GetValueOrDefault(item.Key), ProVuValue = mess.Vu_In_List?.GetValueOrDefault(item.Key),
                Gain = item.Value.Gain?.Value.ToString(CultureInfo.InvariantCulture), GainUnit = "dB", DelayedUnit = "ms", IsReadNameText = true,
                Delayed = mess.Delay_In_List?.GetValueOrDefault(item.Key)?.Delay.Time.ToString(CultureInfo.InvariantCulture) }));
            // The AES and Dante lists start empty on every rebuild.
            AES_BUList = new ObservableCollection<InPutSourceModel>();
            DanteList = new ObservableCollection<InPutSourceModel>();
            ModelList = new ObservableCollection<ProInSrc>(mess.XLR_In_Sel_List?.Values ?? Enumerable.Empty<ProInSrc>());
            // ModelEnable is true only when the device lists at least one input source.
            ModelEnable = ModelList.Count > 0;
            // The delay bypass is shown as soon as at least one row has a delay block.
            IsDelayBypassVisible = AnalogList.Any(item => item.ProDelayValue != null);
            foreach (InPutSourceModel model in AnalogList) {
                // The handler is attached before the read request, so any PropertyChanged that the
                // gain block raises afterwards reaches GainShown.
                model.GainValue.PropertyChanged += GainShown;
                DevOperateRelevantMethod.Instance?.ReadGain(CurDevRel, model.GainValue);
            }
        }
        /// <summary>The closed panel no longer shows the device's gains.</summary>
        public override void Dispose() {
            // Removes exactly the handlers added in CreateData. Otherwise the gain blocks, which
            // outlive the panel in the device message, would keep this view model referenced
            // through their events.
            foreach (InPutSourceModel model in AnalogList ?? new ObservableCollection<InPutSourceModel>())
                model.GainValue.PropertyChanged -= GainShown;
        }

        /// <summary>A gain block answered or sent: its row's text shows its value.</summary>
        private void GainShown(object sender, System.ComponentModel.PropertyChangedEventArgs e) {
            // The sender is matched to its row by reference. Any property change on the block, not
            // only the gain, rewrites the text.
            InPutSourceModel model = AnalogList?.FirstOrDefault(item => item.GainValue == sender);
            // If the block has no Gain, the text becomes null.
            if (model != null) model.Gain = model.GainValue.Gain?.Value.ToString(CultureInfo.InvariantCulture);
        }
        // 私有方法及其它
        /// <summary>
        /// 双击事件！
        /// </summary>
        /// <param name="model"></param>
        private void MouseDoubleAction(InPutSourceModel model) {
            if (model != null) model.IsReadNameText = false;
        }

        /// <summary>Leaving the name box ends the edit and sends the channel's name.</summary>
        private void LostFocusAction(InPutSourceModel model) {
            // A lost focus without a prior double-click returns here, so focus leaving a read-only
            // name sends nothing.
            if (model == null || model.IsReadNameText) return;
            // The box is locked before sending, so a second lost focus for the same edit returns
            // at the check above.
            model.IsReadNameText = true;
            if (model.Chanel_Name != null)
                DevOperateRelevantMethod.Instance?.SendChannelName(CurDevRel, model.Chanel_Name);
        }
        /// <summary>
        /// 延时设置
        /// </summary>
        /// <param name="value"></param>
        private void DelayTextBoxChange_Click(ProDelay value) {
            InPutSourceModel model = AnalogList?.FirstOrDefault(item => item.ProDelayValue == value);
            // The row is found by its delay block's reference. With the invariant culture and
            // NumberStyles.Float, "12.5" gives 12.5, while "12,5" or "abc" fails and nothing is
            // sent.
            if (model == null || !float.TryParse(model.Delayed, NumberStyles.Float, CultureInfo.InvariantCulture, out float time)) return;
            // The parsed time goes into the shared block first, so SendDelay sends the typed
            // value.
            value.Delay.Time = time;
            DevOperateRelevantMethod.Instance?.SendDelay(CurDevRel, value);
        }
        /// <summary>
        /// 增益设置
        /// </summary>
        /// <param name="value"></param>
        private void GainTextBoxChange_Click(ProGain value) {
            InPutSourceModel model = AnalogList?.FirstOrDefault(item => item.GainValue == value);
            // The same parse as for delay: "-6" gives -6, and text that does not parse leaves the
            // block unchanged.
            if (model == null || !float.TryParse(model.Gain, NumberStyles.Float, CultureInfo.InvariantCulture, out float gain)) return;
            // A block without an inner Gain gets a new one, so the value can be written.
            value.Gain ??= new Gain();
            value.Gain.Value = gain;
            TypedGain(value);
        }
        /// <summary>
        /// 标志选择事件
        /// </summary>
        /// <param name="value"></param>
        private void SetingModel_Click(ProInSrc value) {
            if (value?.InSrc == null) return;
            // The enabled flags are updated before the source is sent.
            ModeUpdataToIsItemEable(value.InSrc);
            DevOperateRelevantMethod.Instance?.SendInputSource(CurDevRel, value);
        }

        /// <summary>The chosen source is the one enabled; the others are not.</summary>
        private void ModeUpdataToIsItemEable(InSrc value) {
            // Blocks are compared by reference, so exactly one source is enabled, or none if the
            // value is not in the list. Entries without an InSrc are skipped.
            foreach (ProInSrc item in ModelList ?? new ObservableCollection<ProInSrc>())
                if (item.InSrc != null) item.InSrc.IsEable = item.InSrc == value;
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
