/*
 * A dialog that picks speaker presets to import and hands the picks back to its caller.
 * OnDialogOpened reads "typeParam". A value of exactly "localfile" builds one selectable row per
 * channel preset from "fileList". Any other value, null included, takes the "presetList" object,
 * names it "preset1" if unnamed, and watches it for changes. OKClick checks the device's preset
 * lock, then asks for confirmation through DialogConfirmView. On OK it closes with the ticked
 * rows, plus the file and preset index for a "web" import. A static helper copies one bit between
 * two numbers.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using DevOperate;
using Mconsole.Commom.Interface;
using Mconsole.Modules.Models.FunctionModule.FunctionChildModule;
using Mconsole.Modules.Models.Win;
using Prism.Commands;
using Prism.Services.Dialogs;

namespace Mconsole.Modules.ViewModels
{
    public partial class ImportSpkPresetViewModel : WinViewModelBase
    {
        #region 字段
        private IAMPOperate _AMPOperate;
        private readonly IDialogService _dialogService;
        private SpeakerPresetList _speakerPresetList;
        private ObservableCollection<SelectableItem> _items;
        private string _ImportType;//预设导入类型：localFile-来自本地文件；web-来自加载预设窗口
        private DelegateCommand<SpeakerPresetList> _resetCommand;
        /// <summary>
        /// Sent back as the "file" parameter of a web import; OKClick and WebLoadPreset both read
        /// it.
        /// </summary>
        private SpeakerPresetModel _presetFile;
        public bool IsDevPreset;//是否是设备导出的预设文件
        #endregion

        /// <summary>
        /// The dialog service is kept for FakerDialog, which shows the confirmation prompt before
        /// an import closes.
        /// </summary>
        public ImportSpkPresetViewModel(IAMPOperate ampOperate, IDialogService dialogService)
        {
            _AMPOperate = ampOperate;
            _dialogService = dialogService;
        }

        #region 属性
        /// <summary>
        /// 声道预设对象
        /// </summary>
        public SpeakerPresetList SpeakerPresetList
        {
            get { return _speakerPresetList; }
            set { SetProperty(ref _speakerPresetList, value); }
        }
        /// <summary>
        /// 预设声道列表
        /// </summary>
        public ObservableCollection<SelectableItem> Items
        {
            get { return _items; }
            set { SetProperty(ref _items, value); }
        }
        /// <summary>
        /// 设备预设配置文件模型
        /// </summary>
        public SavedSpkData SpkData { get; set; }
        public DelegateCommand<SpeakerPresetList> ResetCommand
        {
            get { return _resetCommand; }
        }
        #endregion

        #region 重写方法

        public override void OnDialogOpened(IDialogParameters parameters)
        {

            var param = parameters.GetValue<string>("typeParam");
            // The import type the OK button reads.
            _ImportType = param;

            // Equals is a case-sensitive ordinal comparison, so only the exact text "localfile"
            // takes this branch.
            if (param != null && param.Equals("localfile"))
            {
                // Each row's Index is its position in ChannelList, so the third file gets Index 2,
                // and OK copies it into PresetItemModel.Index.
                _speakerPresetList = parameters.GetValue<SpeakerPresetList>("fileList");
                // One item per preset file of the list, each ticked for the import until the user
                // unticks it.
                Items = new ObservableCollection<SelectableItem>(_speakerPresetList.ChannelList.Select((p, i) => new SelectableItem { Name = p.PresetName, Index = i, IsEnabled = true }));
            }
            else
            {
                //SpeakerPresetList
                _speakerPresetList = parameters.GetValue<SpeakerPresetList>("presetList");
                // Only a null name is replaced; an empty string is kept as it is.
                if (_speakerPresetList.PresetName == null)
                {
                    _speakerPresetList.PresetName = "preset1";
                }
                // Any property change on the preset re-evaluates the slots: ComboIndex 0
                // enables every slot, and any other value disables every slot.
                _speakerPresetList.PropertyChanged += (sender, e) => SpkModel_IndexChange(_speakerPresetList);
            }
        }
        #endregion
        #region Async



        /// <summary>
        /// Setting IsEnabled on each row raises that row's change notification, so the bound ticks
        /// update at once.
        /// </summary>
        private void SpkModel_IndexChange(SpeakerPresetList obj)
        {
            if (obj.ComboIndex == 0)
            {
                foreach (var item in _items)
                {
                    item.IsEnabled = true;
                }
            }
            else
            {
                foreach (var item in _items)
                {
                    item.IsEnabled = false;
                }

            }
        }

        /// <summary>
        /// This override never calls base.OKClick. It closes the dialog itself, and dp only
        /// supplies "presetName" for a web import.
        /// </summary>
        public override void OKClick(IDialogParameters dp)
        {
            // A device whose preset lock holds its speakers closes with No, without the
            // confirmation prompt.
            if (IsLocked)
            {
                base.RaiseRequestClose(new DialogResult(ButtonResult.No));
            }
            else
            {
                // The prompt's message is the key "isImportPreset". For a web import any non-OK
                // answer closes with Cancel, while other import types leave the dialog open.
                FakerDialog("isImportPreset", () =>
                {
                    IDialogResult resultinfo = new DialogResult(ButtonResult.OK);

                    if (_ImportType != null && _ImportType.Equals("web"))
                    {
                        resultinfo.Parameters.Add("file", _presetFile);
                        resultinfo.Parameters.Add("presetindex", dp.GetValue<string>("presetName"));
                    }
                    // The ticked preset files go back under the name the speaker preset dialog reads.
                    resultinfo.Parameters.Add("SelectedList", Items?.Where(x => x.IsEnabled).Select(x => new PresetItemModel { ProjectName = x.Name, Index = x.Index, Select = true }).ToList());

                    // When Items was never filled, the ?. yields null, so SelectedList is null
                    // rather than an empty list.
                    base.RaiseRequestClose(resultinfo);
                }, () =>
                {
                    if (_ImportType != null && _ImportType.Equals("web"))
                    {
                        if (IsLocked)
                        {
                            base.RaiseRequestClose(new DialogResult(ButtonResult.Cancel));
                            return;
                        }
                        base.RaiseRequestClose(new DialogResult(ButtonResult.Cancel));

                    }
                });
            }
        }

        /// <summary>The current device's preset lock holds its speakers.</summary>
        private bool IsLocked => Mconsole.Commom.Helper.PresetLockHelper.GetLockState(CSysMess.CurMess, Enum_Channel_Type.Spk);

        /// <summary>Asks the message's question in the confirm dialog; OK runs ok, any other answer cancel.</summary>
        private void FakerDialog(string message, Action ok, Action cancel)
        {
            // The callback picks ok or cancel from the returned button and invokes it straight
            // away, so exactly one of the two runs per prompt.
            _dialogService.ShowDialog("DialogConfirmView", new DialogParameters { { "Message", message } }, r => (r.Result == ButtonResult.OK ? ok : cancel)());
        }

        /// <summary>
        /// The closing result is built without a button result; for a "web" import it also carries
        /// the file and the preset name from dp.
        /// </summary>
        private void WebLoadPreset(IDialogParameters dp)
        {
            IDialogResult resultinfo = new DialogResult();

            if (_ImportType.Equals("web"))
            {
                resultinfo.Parameters.Add("file", _presetFile);
                resultinfo.Parameters.Add("presetindex", dp.GetValue<string>("presetName"));
            }
            base.RaiseRequestClose(resultinfo);
        }
        #endregion
        #region StaticFunctions setBitFromSource
        /// <summary>
        /// Copies bit targetBit of source into the same bit of target and leaves the other bits
        /// unchanged; only 0 to 7 pass the range check. With target 0x00, source 0x04 and bit 2,
        /// sourceBit is 1, the clear leaves 0x00, and the OR gives 0x04. With target 0xFF, source 0
        /// and bit 0, the result is 0xFE.
        /// </summary>
        public static uint SetBitFromSource(uint target, uint source, int targetBit)
        {
            if (targetBit < 0 || targetBit >= 8)
            {
                throw new ArgumentOutOfRangeException(nameof(targetBit), "targetBit must be between 0 and 31");
            }
            // 获取 source 的指定位
            uint sourceBit = (source >> (targetBit % 8)) & 1;

            // 清除 target 的指定位
            target &= ~((uint)1 << (targetBit % 8));

            // 设置 target 的指定位为 source 的位
            target |= (sourceBit << (targetBit % 8));

            return target;
        }
        #endregion
        #region close
        /// <summary>
        /// Any close request is allowed, whatever the import state.
        /// </summary>
        public override bool CanCloseDialog() => true;


        #endregion
        #region  跳过了
        /// <summary>
        /// Each element is unboxed to byte, so it must be a boxed byte; a boxed int, for example,
        /// throws InvalidCastException.
        /// </summary>
        private byte[] ConvertToByteArray(IEnumerable<object> result)
        {

            // 将 List<object> 转换为 List<byte>
            List<byte> byteList = result.Select(item => (byte)item).ToList();

            // 将 List<byte> 转换为 byte[]
            return byteList.ToArray();
        }

        #endregion

    }
}
