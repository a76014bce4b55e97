/*
 * Lists, saves, renames, deletes and applies FIR-based EQ presets, kept as "*.feq" files in a
 * "Preset" folder under the working directory. An applied preset goes to the device as a queue of
 * frames. The opener hands in the device model, which sets DevMess and the channel, and each file
 * command ends by rebuilding the Preset list through ReadFiles. Applying a preset shares three
 * things with the ack handler: _tempDic holds the frames still to send, _outTime is a one-shot
 * 3000 ms timer per frame, and there is a DataReceiveEvent subscription. All three are torn down
 * together when the exchange ends or fails, or when the dialog closes.
 */
using DevOperate;
using Calvonia.Commom.Extensions;
using Mconsole.Commom.Interface;
using Mconsole.Commom.Events;
using Mconsole.Modules.ViewModels;
using Calvonia.Controls.Crl;
using Prism.Commands;
using Prism.Events;
using Prism.Services.Dialogs;
using Serilog;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows.Media;
using Color = System.Windows.Media.Color;
using Enum_DevType = DevOperate.Enum_Device_Type;

namespace Calvonia.Modules.ViewModels
{
    public partial class EQPresetsViewModel : WinViewModelBase
    {
        private readonly IDialogService _dialogService;
        private readonly IEventAggregator _eventAggregator;

        /// <summary>
        /// 接口
        /// </summary>
        private readonly IEQPreset _EQPreset;
        private readonly ICustomerVerify _verify;

        /// <summary>
        /// 文件扩展名
        /// </summary>
        private string _ext;
        /// <summary>
        /// 文件夹路径
        /// </summary>
        private string _directory;

        /// <summary>
        /// When false, a plain ack removes the head of _tempDic before the next frame is taken; the
        /// handler sets it to false after each such ack.
        /// </summary>
        private bool rename;
        /// <summary>
        /// Frames of the current apply exchange; the first frame is sent without being dequeued, so
        /// it stays at the head until an ack removes it.
        /// </summary>
        private Queue<DataFrame> _tempDic;
        /// <summary>
        /// One-shot timer for the frame in flight; each frame sent gets a new 3000 ms timer.
        /// </summary>
        public System.Timers.Timer _outTime;

        /// <summary>
        /// File names of the presets, oldest write first; ReadFiles builds a new collection each
        /// time rather than editing this one.
        /// </summary>
        private ObservableCollection<ColorItem> _preset;

        public ObservableCollection<ColorItem> Preset
        {
            get { return _preset; }
            set
            {
                _preset = value;
                RaisePropertyChanged(nameof(Preset));
            }
        }

        private DelegateCommand _saveCommand;
        public DelegateCommand SaveCommand =>
            _saveCommand ?? (_saveCommand = new DelegateCommand(ExecuteSaveCommand));
        private DelegateCommand _deleteCommand;
        public DelegateCommand DeleteCommand =>
            _deleteCommand ?? (_deleteCommand = new DelegateCommand(ExecuteDeleteCommand));
        private DelegateCommand _useCommand;
        public DelegateCommand UseCommand =>
            _useCommand ?? (_useCommand = new DelegateCommand(ExecuteUseCommand));
        private DelegateCommand _reNameCommand;
        public DelegateCommand ReNameCommand =>
            _reNameCommand ?? (_reNameCommand = new DelegateCommand(ShowRenameDialog));
        private DelegateCommand<string> _functionCommand;
        public DelegateCommand<string> FunctionCommand =>
            _functionCommand ?? (_functionCommand = new DelegateCommand<string>(ExecuteFunctionCommand));

        /// <summary>
        /// Single entry point for buttons bound by key; any key other than the four listed does
        /// nothing.
        /// </summary>
        private void ExecuteFunctionCommand(string key)
        {
            switch (key)
            {
                case "Save": ExecuteSaveCommand(); break;
                case "ReName": ShowRenameDialog(); break;
                case "Delete": ExecuteDeleteCommand(); break;
                case "Use": ExecuteUseCommand(); break;
            }
        }

        private object _selecteditem;

        public object SelectedItem
        {
            get { return _selecteditem; }
            set { _selecteditem = value; RaisePropertyChanged(nameof(SelectedItem)); }
        }

        private Enum_Channel_Type _channelType;
        public Enum_Channel_Type ChannelType
        {
            get
            {
                return this._channelType;
            }
            set
            {
                // Setting ChannelType also rewrites Channel, and the Channel setter sets
                // ChannelType back; the field is set first, so the equality check stops the loop.
                if (this._channelType != value)
                {
                    _channelType = value;
                    // Example: if the description of the value is "L", Channel becomes the
                    // localized Fir_Based_Eq title followed by "---L".
                    string text = EnumHelper.DESCRIPTION<Enum_Channel_Type>(value);
                    Channel = $"{Language.Get("Calvonia.Modules:Fir_Based_Eq")}---{text}";
                    RaisePropertyChanged(nameof(ChannelType));

                }
            }
        }

        private string _channel;
        public string Channel
        {
            get
            {
                return this._channel;
            }
            set
            {
                if (this._channel != value)
                {
                    // Only the bare localized title, with no channel suffix, sets the brush; any
                    // other text is mapped back to a channel type, and that setter writes the
                    // composed title into Channel.
                    if (value == Language.Get("Calvonia.Modules:Fir_Based_Eq"))
                    {
                        usingBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#BCB2D9"));
                    }
                    else
                        ChannelType = _verify.GetChannelTypeByString(value);
                    // This assignment runs after any nested write from the ChannelType setter, so
                    // the text passed in is what Channel keeps.
                    _channel = value;
                    RaisePropertyChanged(nameof(Channel));
                }
            }
        }

        private Brush _usingBrush;
        public Brush usingBrush
        {
            get { return this._usingBrush; }
            set
            {
                if (this._usingBrush != value)
                {
                    _usingBrush = value;
                    RaisePropertyChanged(nameof(usingBrush));
                }
            }
        }

        /// <summary>
        /// Without a "Model" parameter the method does nothing.
        /// </summary>
        public override void OnDialogOpened(IDialogParameters parameters)
        {

            if (parameters.ContainsKey("Model"))
            {
                // 获取 model 对象
                DevModel model = parameters.GetValue<DevModel>("Model");
                DevMess = model.DevMess;
                // ChannelID is cast straight to the enum, so its numbers must match
                // Enum_Channel_Type; setting ChannelType also fills Channel.
                ChannelType = (Enum_Channel_Type)DevMess.ChannelID;
            }
        }

        /// <summary>
        /// Ends any pending apply exchange; the null checks cover a dialog closed before any apply
        /// started.
        /// </summary>
        public override void OnDialogClosed()
        {
            _tempDic?.Clear();
            _outTime?.Dispose();
            _eventAggregator.GetEvent<DataReceiveEvent>().Unsubscribe(DataReceive_RecAckEvents);
        }

        public EQPresetsViewModel(IDialogService dialogService, IEventAggregator eventAggregator,
            IEQPreset preset, ICustomerVerify verify)
        {
            _dialogService = dialogService;
            _eventAggregator = eventAggregator;
            _EQPreset = preset;
            _verify = verify;

            // Used as the search pattern and, without its leading '*', as the extension
            // SavePresent appends when renaming.
            _ext = "*.feq";
            // Relative to the process working directory rather than the executable folder.
            _directory = Path.Combine(System.IO.Directory.GetCurrentDirectory(), "Preset");
            // CreateDirectory does nothing when the folder already exists, so the listing below
            // always finds a folder.
            Directory.CreateDirectory(_directory);
            Loaded();
        }

        private void Loaded()
        {
            // Preset is still null during construction, so the clear only matters on later calls.
            Preset?.Clear();
            ReadFiles();
        }
        private void ReadFiles()
        {
            // Sorting by LastWriteTime puts the oldest file first and a freshly saved or renamed
            // one last.
            FileInfo[] files = Directory.GetFiles(_directory, _ext)
                .Select(f => new FileInfo(f))
                .OrderBy(f => f.LastWriteTime)
                .ToArray();

            List<ColorItem> dots = new List<ColorItem>();
            foreach (var file in files)
            {
                ColorItem dot = new ColorItem
                {
                    Text = file.Name,
                    ColorString = "#BCB2D9",
                };
                dots.Add(dot);
            }
            Preset = new ObservableCollection<ColorItem>(dots);
            if (Preset.Count < 5)
            {
                AllDelete();
            }
        }
        private void AllDelete()
        {
            var files = Directory.GetFiles(_directory, _ext);
            foreach (var item in files)
            {
                FileInfo fi = new FileInfo(item);
                // The "*.feq" search pattern ignores case, so ".feq" is looked up the same way.
                var index = fi.Name.ToString().IndexOf(@".feq", StringComparison.OrdinalIgnoreCase);
                string name = fi.Name.ToString().Substring(0, index);
                // Example: "x.feq" has a 1-character stem and is kept; only stems of exactly 36
                // characters are removed, and only when fewer than five presets are listed.
                if (name.Length == 36)
                {
                    File.Delete(item);
                }
            }
        }



        /// <summary>
        /// Sends only the preset write frame for the selected file, with the same queue, timer and
        /// subscription handling as ExecuteUseCommand, but without storing the data on the channel
        /// or queuing FIR settings.
        /// </summary>
        private void ExecuteReNameCommand()
        {
            _tempDic?.Clear();
            _outTime?.Dispose();
            _eventAggregator.GetEvent<DataReceiveEvent>().Unsubscribe(DataReceive_RecAckEvents);
            _tempDic = new Queue<DataFrame>();
            if (!(SelectedItem is ColorItem item))
                return;
            var data = MathCommon.ReadPreset(_directory + "/" + item.Text);
            if (data.Length == 0)
            {
                HandyControl.Controls.Growl.Error(Language.Get("Calvonia.Modules:CalibrateExport_6"));
                return;
            }
            var dataFrame = DevDataSend.Fir_Preset_Data_Write(DevMess, data);

            _tempDic.Enqueue(dataFrame);

            _outTime = new System.Timers.Timer(3000);
            _outTime.Elapsed += Timeout_Elapsed;
            _outTime.AutoReset = false;
            _outTime.Start();
            _eventAggregator.GetEvent<DataReceiveEvent>().Subscribe(DataReceive_RecAckEvents, ThreadOption.UIThread);
            if (DevMess.DevType == Enum_DevType.WEB)
                SendCmd(dataFrame);
            else SendCmd(DevMess, dataFrame);
        }

        /// <summary>
        /// Applies the selected preset: stores its coefficients on the channel, then sends the
        /// preset write followed by the FIR setting frames, each one after the previous one is
        /// answered.
        /// </summary>
        private void ExecuteUseCommand()
        {
            // Any earlier exchange is torn down first, so stale frames and an old timer do not
            // carry over into this one.
            _tempDic?.Clear();
            _outTime?.Dispose();
            _eventAggregator.GetEvent<DataReceiveEvent>().Unsubscribe(DataReceive_RecAckEvents);
            _tempDic = new Queue<DataFrame>();
            if (!(SelectedItem is ColorItem item))
                return;
            var data = MathCommon.ReadPreset(_directory + "/" + item.Text);
            // An empty array stops here with an error toast, before anything is stored or sent.
            if (data.Length == 0)
            {
                HandyControl.Controls.Growl.Error(Language.Get("Calvonia.Modules:CalibrateExport_6"));
                return;
            }
            // The channel keeps the coefficients it is given, which a save writes to its file.
            Mconsole.Commom.Helper.FirHelper.SetFirData(DevMess, DevMess.ChannelID.ToString(), EnumHelper.ConvertEnum<Enum_Channel_Type>(DevMess.ChannelID), data);
            var dataFrame = DevDataSend.Fir_Preset_Data_Write(DevMess, data);

            _tempDic.Enqueue(dataFrame);

            _outTime = new System.Timers.Timer(3000);
            _outTime.Elapsed += Timeout_Elapsed;
            _outTime.AutoReset = false;
            _outTime.Start();
            var channelMess = VerifyCfg.GetChannelMess(DevMess);
            // Channel 0 uses the low-pass point count and every other channel the high-pass one,
            // in both cases for the channel given by VerifyCfg.
            var obj = DevMess.ChannelID == 0 ? new FilterTarget(channelMess.channelID) { PointNum = (byte)channelMess.LowPass_ptNm }
           : new FilterTarget(channelMess.channelID) { PointNum = (byte)channelMess.HighPass_ptNm };
            // A device with QtyCommon 1 gets one setting frame; otherwise there is one frame per
            // entry of Channels, each given the device's mode type.
            if (DevMess.QtyCommon==1)
            {
                DataFrame frameData = DevDataSend.FIRSetting_Data_Send(DevMess, obj);
                _tempDic.Enqueue(frameData);
            }
            else
            {
                foreach (var d in DevMess.Channels)
                {
                    var devMess=d;
                    devMess._devModeType = DevMess._devModeType;
                    DataFrame frameData = DevDataSend.FIRSetting_Data_Send(devMess, obj);
                    _tempDic.Enqueue(frameData);
                }
            }
            // Subscribing before the first send lets an immediate reply reach the handler;
            // ThreadOption.UIThread runs it on the UI thread, where it shows toasts.
            _eventAggregator.GetEvent<DataReceiveEvent>().Subscribe(DataReceive_RecAckEvents, ThreadOption.UIThread);
            // The queue head is sent without dequeuing; the ack handler removes it later.
            if (DevMess.DevType == Enum_DevType.WEB)
                SendCmd(dataFrame);
            else SendCmd(DevMess, dataFrame);
        }
       

        /// <summary>
        /// Runs on a thread-pool thread when 3000 ms pass with no reply, and publishes a receive
        /// marked as a timeout, with Err 1 if the queue is empty and 2 if frames remain.
        /// </summary>
        private void Timeout_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            uint err = _tempDic.Count > 0 ? (uint)1 : 0;
            _eventAggregator.GetEvent<DataReceiveEvent>().Publish(new DataReceiveModel
            {
                Err = err + 1,
                key = "",
                IsTimeout = true,
            });
        }

        /// <summary>
        /// Advances the queue by one frame per reply; key is not checked, so any reply on
        /// DataReceiveEvent counts for the frame in flight.
        /// </summary>
        private void DataReceive_RecAckEvents(string key, uint err)
        {
            try
            {
                // Codes of 0x6f and above drop the current timer; an empty queue then ends the
                // exchange in success, otherwise the head is dequeued, sent and given a new timer.
                if (err >= 0x6f)
                {
                    _outTime.Stop();
                    _outTime.Elapsed -= Timeout_Elapsed;
                    _outTime.Dispose();
                    if (_tempDic.Count == 0)
                    {
                        _tempDic?.Clear();
                        _eventAggregator.GetEvent<DataReceiveEvent>().Unsubscribe(DataReceive_RecAckEvents);
                        _outTime?.Dispose();
                        HandyControl.Controls.Growl.Success(Language.Get("Calvonia.Modules:SetDevice_RightMessage"));
                        return;
                    }
                    var data = _tempDic.Dequeue();
                    if (DevMess.DevType == Enum_DevType.WEB)
                        SendCmd(data);
                    else SendCmd(DevMess, data);
                    _outTime = new System.Timers.Timer(3000);
                    _outTime.Elapsed += Timeout_Elapsed;
                    _outTime.AutoReset = false;
                    _outTime.Start();
                    return;
                }
                else if (err == 0x01)
                {
                    _outTime.Stop();
                    _tempDic?.Clear();
                    _eventAggregator.GetEvent<DataReceiveEvent>().Unsubscribe(DataReceive_RecAckEvents);
                    _outTime?.Dispose();
                    HandyControl.Controls.Growl.Error(Language.Get("Calvonia.Modules:SetDevice_ErrorMessage"));
                    return;
                }
                _outTime.Stop();
                _outTime.Elapsed -= Timeout_Elapsed;
                _outTime.Dispose();

                // Example for any other code: after Use with one setting frame the queue holds
                // [preset, setting]; an ack of 0 removes preset, then dequeues and sends setting;
                // the next ack of 0 finds the queue empty and shows success.
                if (!rename && _tempDic.Count > 0)
                    _tempDic.Dequeue();
                rename = false;
                if (_tempDic.Count != 0)
                {
                    var item = _tempDic.Dequeue();
                    _outTime = new System.Timers.Timer(3000);
                    _outTime.Elapsed += Timeout_Elapsed;
                    _outTime.AutoReset = false;
                    _outTime.Start();
                    if (DevMess.DevType == Enum_DevType.WEB)
                    {
                        SendCmd(item);
                    }
                    else
                        SendCmd(DevMess, item);
                    return;
                }
                // Reached only once the queue is empty: 0 means success, and any other code here
                // is shown as an error.
                switch (err)
                {
                    case 0:
                        HandyControl.Controls.Growl.Success(Language.Get("Calvonia.Modules:SetDevice_RightMessage"));
                        break;
                    default:
                        HandyControl.Controls.Growl.Error(Language.Get("Calvonia.Modules:SetDevice_ErrorMessage"));
                        break;
                }

                _outTime = new System.Timers.Timer(3000);
                _outTime.Elapsed += Timeout_Elapsed;
                _outTime.AutoReset = false;
                _outTime.Start();
                _outTime.Stop();
                // Ends the exchange: the queue is cleared, the handler unsubscribed and the timer
                // disposed.
                _tempDic?.Clear();
                _eventAggregator.GetEvent<DataReceiveEvent>().Unsubscribe(DataReceive_RecAckEvents);
                _outTime?.Dispose();
            }
            catch (Exception ex)
            {
                // An exception ends the exchange the same way and is only logged, with no toast.
                _tempDic?.Clear();
                _outTime.Stop();
                _eventAggregator.GetEvent<DataReceiveEvent>().Unsubscribe(DataReceive_RecAckEvents);
                _outTime?.Dispose();
                Log.Logger.Error($"PreSetView_Use_Event_Error{ex.Message}");
            }
        }

        /// <summary>
        /// Deletes only after the user confirms, then lists the folder again.
        /// </summary>
        private void ExecuteDeleteCommand()
        {
            if (SelectedItem is ColorItem pal)
            {
                if (Messagebox.Ask(Language.Get("Calvonia.Modules:CalibrateExport_Confirm"), Language.Get("Calvonia.Modules:SaveAs_query")))
                {
                    File.Delete(_directory + "/" + pal.Text);
                    ReadFiles();
                }

            }
        }

        /// <summary>
        /// Writes the channel's current FIR data to the fixed file "Eq1.feq", copies it to the name
        /// returned by the dialog, then deletes the temporary file.
        /// </summary>
        private void ExecuteSaveCommand()
        {
            string savePath = _directory + "/" + "Eq1.feq";
            DialogParameters dp = new DialogParameters()
            {
                {"Conent",Language.Get("Calvonia.Modules:Msg_Download_Confirm1")},
                {"Key","EQPresetsRenameWindow" },
                {"Width",221.0 },
            };
            _dialogService.ShowDialog("EQPresetsRenameWindow", dp, r =>
            {
                if (r.Result == Prism.Services.Dialogs.ButtonResult.OK)
                {
                    var text = r.Parameters.GetValue<string>("Material");
                    text = SavePresent(text, false, savePath);
                    // Only the part after the first '/' is kept; with no '/' IndexOf gives -1, so
                    // index is 0 and the whole name is used. Example: "a/b.feq" becomes the Preset
                    // folder path plus "/b.feq".
                    var index = text.ToString().IndexOf(@"/") + 1;
                    text = _directory + "/" + text.Substring(index);
                    ColorItem colorItem = new ColorItem()
                    {
                        Text = text,
                        ColorString = "#BCB2D9"
                    };
                    // No extension is added here, so the saved file is listed only if the entered
                    // name matches *.feq.
                    Preset.Add(colorItem);
                    // A preset of the same name is overwritten, as on rename.
                    File.Copy(savePath, text, true);
                    File.Delete(savePath);
                    ReadFiles();
                    HandyControl.Controls.Growl.Success(Language.Get("Calvonia.Modules:CalibrateExport_7"));
                }
            });
        }

        /// <summary>
        /// Writes the channel's FIR data to savePath through FilterFir. With isRename true it
        /// appends the extension to text and rebuilds the path in the Preset folder, so the
        /// savePath passed in is not used. Returns text, with the extension added when renaming.
        /// </summary>
        private string SavePresent(string text, bool isRename, string savePath)
        {
            var device = ModelConvert.DevMessToDevice(DevMess);
            if (isRename)
            {
                // Remove(0, 1) drops the '*' of "*.feq", so "Bass" becomes "Bass.feq".
                text += _ext.Remove(0, 1);
                savePath = _directory + "/" + text;
            }
            FilterFir(EnumHelper.ConvertEnum<Enum_Channel_Type>(DevMess.ChannelID), savePath);
            return text;
        }

        private void ShowRenameDialog()
        {
            _dialogService.ShowDialog("EQPresetsRenameWindow", new DialogParameters()
            {
                {"Conent",Language.Get("Calvonia.Modules:DataUtil_Message_SetWhetherCover")},
                {"Key","EQPresetsRenameWindow"}
            }, RenameDialogClosed);
        }
        /// <summary>
        /// Renames the selected preset by copying and then deleting it, and refuses a name equal to
        /// the channel's default preset path from FIRPointer.cyy for control group 1.
        /// </summary>
        private void RenameDialogClosed(IDialogResult r)
        {
            if (r.Result == Prism.Services.Dialogs.ButtonResult.OK)
            {
                var path = r.Parameters.GetValue<string>("Material");
                var index = path.ToString().IndexOf(@"/") + 1;
                path = _directory + "/" + path.Substring(index);
                var dev = ModelConvert.DevMessToDevice(DevMess);
                var filterCalibrate = FIRPointer.cyy.FirstOrDefault(e => e.PathName == EnumHelper.ConvertEnum<Enum_Channel_Type>(dev.ChannelID))
                   ?.EQTargets.FirstOrDefault(x => x.ControlGroupIndex == 1)?.DefaultPresetFileNameAndPath;
                if (!string.IsNullOrEmpty(filterCalibrate) && (path == filterCalibrate))
                {
                    if (path == filterCalibrate)
                    {
                        HandyControl.Controls.Growl.Warning(Language.Get("Calvonia.Modules:DataUtil_Message_Cannot"));
                        return;
                    }
                }
                // Expects SelectedItem to be a ColorItem; Copy overwrites any existing file of the
                // new name before the old file is deleted.
                var dir1 = _directory + "/" + ((ColorItem)SelectedItem).Text;
                File.Copy(dir1, path, true);
                File.Delete(dir1);
                ReadFiles();
            }
        }
    }
}
