/*
 * Saves a device's settings into a segmented backup file and reads them back. ExportBackupData
 * turns each requested item name into a Set* call, which fills the shared _backupDataStruct and
 * appends one BackupDataType; a SegmentFileManager then writes one segment per collected type.
 * ImportBackupData opens such a file, checks some segments and passes each one to its Get* handler
 * through FrameMaps, which stores the value back into _backupDataStruct.
 * SpeakPresetToDataFramelist and the smaller helpers turn that state into queued DataFrames, while
 * an acknowledgement handler and a timer track progress and timeouts.
 */
using DevOperat;
using DevOperate;
using Mconsole.Commom.Communication;
using Mconsole.Commom.Helper;
using Mconsole.Modules.Models.FunctionModule;
using Newtonsoft.Json;
using Prism.Events;
using Prism.Services.Dialogs;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Timers;
using AppHelper;
using System.Windows.Threading;
using System.Windows.Controls;
using Prism.Regions;
using System.Collections;
using System.Web.UI;

namespace Mconsole.Modules.Models.Helper
{
    public partial class ParamSyncWork
    {
        private readonly IDialogService _dialogService;

        private readonly IEventAggregator _eventAggregator;

        /// <summary>
        /// Maps each segment type to the handler that restores it from a BackupDataAnalysis;
        /// ImportBackupData looks the handler up by the segment's type.
        /// </summary>
        Dictionary<BackupDataType, Action<BackupDataAnalysis>> FrameMaps;

        /// <summary>
        /// Replaced by each export and each import, and kept afterwards. WriteString and
        /// WriteStringForIndex do nothing while it is null.
        /// </summary>
        private SegmentFileManager _fileManager;
        /// <summary>
        /// 备份数据
        /// </summary>
        private BackupDataStruct _backupDataStruct;
        /// <summary>
        /// 数据类型列表
        /// </summary>
        private List<BackupDataType> _backupDataTypes;


        long _filePosition;
        /// <summary>
        /// 操作后需要的回显
        /// </summary>
        bool? _OperaResult;

        byte _presentNo;

        string _savePath;

        /// <summary>
        /// Opened from the backup file by ImportBackupData. Its Setting also supplies the two
        /// limits that TmTimeOut_Elapsed adds together.
        /// </summary>
        DevFactory _fac;

        /// <summary>
        /// 当前预置
        /// </summary>
        DevArchive _curPreset;

        /// <summary>
        /// 预置临时队列
        /// </summary>
        Queue<DataFrame> _tempDic;

        /// <summary>
        /// Timer whose Elapsed event is handled by TmTimeOut_Elapsed; EndRecAckEvents detaches that
        /// handler.
        /// </summary>
        System.Timers.Timer tmTimeOut;
        /// <summary>
        /// Time of the last successful acknowledgement; TmTimeOut_Elapsed measures its timeout
        /// window from here.
        /// </summary>
        DateTime lastTime;

        ReadMark readMark;

        int _progressNum;

        /// <summary>
        /// Number of frames acknowledged so far; DataReceive_RecAckEvents stops counting once it
        /// reaches _dataLength.
        /// </summary>
        int _tempDataFrameNum;

        int frameCount;

        /// <summary>
        /// Total number of frames expected, the upper bound for _tempDataFrameNum.
        /// </summary>
        int _dataLength;

        int _PresetsCount;

        /// <summary>
        /// Stores the injected services and builds the type-to-handler table; no file is touched
        /// until an export or import runs.
        /// </summary>
        public ParamSyncWork(IDialogService dialogService, IEventAggregator eventAggregator)
        {


            _dialogService = dialogService;
            _eventAggregator = eventAggregator;

            // Created once here and afterwards only appended to by the Set* methods. It is the
            // ordered list of segments that ExportBackupData writes.
            _backupDataTypes = new List<BackupDataType>();

            // Only these types have a restore handler; Link has none here, so a segment of that
            // type reaches FrameMaps[...] at restore and throws KeyNotFoundException, which the
            // catch turns into a false result.
            FrameMaps = new Dictionary<BackupDataType, Action<BackupDataAnalysis>>
            {
                {BackupDataType.Device, GetDevice},
                {BackupDataType.Preset, GetPreset},
                {BackupDataType.CurPreset, GetCurrentPreset},
                {BackupDataType.SpeakerConfig, GetSpeakerPresets},
                {BackupDataType.AMPInfo, GetAMPInfo},
                {BackupDataType.AMPSetting, GetAMPSetting},
                {BackupDataType.GPIO, GetGPIO},
                {BackupDataType.LimitGain, GetLimitGain},
                {BackupDataType.CustomerInfo, GetCustomerInfo},
                {BackupDataType.AutoStandby, GetAutoStanby },
                {BackupDataType.DeviceName, GetDeviceName },
                {BackupDataType.FactoryName, GetFactoryName },
                {BackupDataType.MainGain, GetMainGain },
                {BackupDataType.StandbyState, GetStandbyState },
                {BackupDataType.ChannelConfig, GetChannelConfig }

            };
        }



        /// <summary>
        /// 导出
        /// </summary>
        /// <param name="devMess"></param>
        /// <param name="devInfo"></param>
        /// <param name="items"></param>
        /// <param name="path"></param>
        /// <returns></returns>
        public bool ExportBackupData(DevMess devMess, DevRelatedInfo devInfo, List<string> items, string path)
        {
            // Any exception thrown by a Set* call, the file manager or a write is logged and
            // turned into a false result.
            try
            {
                // A new struct for each export. It carries the description, the source device and
                // its local preset alongside the collected values.
                _backupDataStruct = new BackupDataStruct(null);
                _backupDataStruct.Description = "本地备份";
                _backupDataStruct.CreatorDevice = devMess;
                _backupDataStruct.LocalPreSet = devInfo.LocalPreSet;

                _savePath = path;

                // An existing file at the path is deleted first, so none of its content is left
                // when SegmentFileManager opens the path.
                if (File.Exists(_savePath))
                {
                    File.Delete(_savePath);
                }

                // Each recognised name calls its Set* method, which fills one field and appends
                // one type. Names not listed here are ignored, and a name given twice adds its
                // type twice. The order of items sets the order of segments in the file.
                items.ForEach(p =>
                {
                    switch (p)
                    {
                        case "DeviceName":
                            SetDeviceName(devMess);
                            break;
                        case "FactoryName":
                            SetFactoryName(devMess);
                            break;
                        case "MainGain":
                            SetMainGain(devMess);
                            break;
                        case "StandbyState":
                            SetStandbyState(devMess);
                            break;
                        case "ChannelConfig":
                            SetChannelConfig(devMess);
                            break;
                        case "AutoStandby":
                            SetAutoStandby(devMess);
                            break;
                        // Link is collected into the type list, but the write loop below writes
                        // nothing for it.
                        case "Link":
                            SetLink(devMess);
                            break;
                        case "Preset":
                            SetPresets(devMess);
                            break;
                        case "CurPreset":
                            SetCurrentPresets(devMess);
                            break;
                        // The item name SpeakPreset maps to the SpeakerConfig type.
                        case "SpeakPreset":
                            SetSpeakerPresets(devMess);
                            break;
                        case "AMPInfo":
                            SetAMPInfo(devMess);
                            break;
                        case "AMPSetting":
                            SetAMPSettingInfo(devMess);
                            break;
                        case "GPIO":
                            SetGPIO(devMess);
                            break;
                        case "LimitGain":
                            SetLimitGain(devMess);
                            break;
                        case "CustomerInfo":
                            SetCustomerInfo(devMess);
                            break;
                    }
                });

                // The file manager is sized by the number of collected types before any segment is
                // appended. If that setup fails, its error text is logged and nothing is written.
                _fileManager = new SegmentFileManager(_savePath);
                var exportResult = _fileManager.BatchAppendInit(_backupDataTypes.Count);
                if (!exportResult)
                {
                    AppLogHelper.Instance.WirteError("导出:" + _fileManager.GetErr());
                    return false;
                }

                // Writes one segment per collected type, in collection order, named by the type's
                // ToString through WriteString.
                foreach (var item in _backupDataTypes)
                {
                    switch (item)
                    {
                        case BackupDataType.Device:
                            WriteString(_backupDataStruct.mDeviceCipher, BackupDataType.Device);
                            break;
                        case BackupDataType.DeviceName:
                            WriteString(_backupDataStruct.DeviceName, BackupDataType.DeviceName);
                            break;
                        case BackupDataType.FactoryName:
                            WriteString(_backupDataStruct.FactoryName, BackupDataType.FactoryName);
                            break;
                        case BackupDataType.Preset:
                            WriteString(_backupDataStruct.mPresetCipher, BackupDataType.Preset);
                            break;
                        case BackupDataType.CurPreset:
                            WriteString(_backupDataStruct.mCurPresetCipher, BackupDataType.CurPreset);
                            break;
                        case BackupDataType.SpeakerConfig:
                            WriteString(_backupDataStruct.SpkConfig, BackupDataType.SpeakerConfig);
                            break;
                        case BackupDataType.AMPInfo:
                            WriteString(_backupDataStruct.ampScheme, BackupDataType.AMPInfo);
                            break;
                        case BackupDataType.AMPSetting:
                            WriteString(_backupDataStruct.AMPSettingkey, BackupDataType.AMPSetting);
                            break;
                        case BackupDataType.GPIO:
                            // GPIO is the one type written as two indexed items under one name:
                            // index 0 holds gpiosKey (built from mGpis) and index 1 holds gposKey
                            // (built from mGpos). GetGPIO reads them back by the same indexes.
                            WriteStringForIndex(_backupDataStruct.gpiosKey, BackupDataType.GPIO, 0);
                            WriteStringForIndex(_backupDataStruct.gposKey, BackupDataType.GPIO, 1);
                            break;
                        case BackupDataType.LimitGain:
                            WriteString(_backupDataStruct.LimitGain, BackupDataType.LimitGain);
                            break;
                        case BackupDataType.CustomerInfo:
                            WriteString(_backupDataStruct.CustomerInfo, BackupDataType.CustomerInfo);
                            break;
                        case BackupDataType.MainGain:
                            // Numeric values reach the file manager as decimal text, and
                            // GetMainGain, GetStandbyState and GetAutoStanby parse them back with
                            // int.Parse. For example, a main gain of -12 is passed as "-12".
                            WriteString(_backupDataStruct.MainGain.ToString(), BackupDataType.MainGain);
                            break;
                        case BackupDataType.StandbyState:
                            WriteString(_backupDataStruct.StandbyState.ToString(), BackupDataType.StandbyState);
                            break;
                        case BackupDataType.AutoStandby:
                            WriteString(_backupDataStruct.AutoStandby.ToString(), BackupDataType.AutoStandby);
                            break;
                        case BackupDataType.ChannelConfig:
                            // SetChannelConfig already skips both the field and the type when
                            // devMess.Infos is null; this check also guards a null array at write
                            // time.
                            if (_backupDataStruct.ChannelConfig != null)
                            {
                                WriteString(_backupDataStruct.ChannelConfig, BackupDataType.ChannelConfig);
                            }
                            break;
                        case BackupDataType.Link:
                            break;
                    }
                }
                // Reached once every collected type has gone through the switch above.
                return true;
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.Message);
                AppLogHelper.Instance.WirteError(ex.Message + ex.StackTrace);
                return false;
            }
        }
        /// <summary>
        /// 将备份数据文件导入
        /// </summary>
        /// <returns></returns>
        public bool ImportBackupData(DevMess devMess, DevRelatedInfo devInfo, string path, out bool channelConfig)
        {
            // The out flag is cleared at the start, and the catch clears it again, so every return
            // path leaves it defined.
            try
            {
                channelConfig = false;
                // The backup file is opened twice: as a DevFactory for the active device and its
                // preset, and as a SegmentFileManager for the typed segments.
                this._fac = new DevFactory(path);
                _fileManager = new SegmentFileManager(path);
                // BatchReadInit yields the segment types stored in the file; the loop below
                // handles them in that order.
                var backup = _fileManager.BatchReadInit();

                // Without an active device name the import stops before reading any segment. If
                // the related device is missing, _curPreset keeps its earlier value. If the device
                // exists but has no local preset, _curPreset becomes null. In both cases the
                // problem is only logged and the import continues.
                if (String.IsNullOrEmpty(this._fac.ActiveDev))
                {
                    AppLogHelper.Instance.WirteError("ActiveDev is null");
                    return false;
                }
                else if (_fac.GetRelatedDevice(this._fac.ActiveDev) == null)
                {
                    AppLogHelper.Instance.WirteError("该文件是新文件，没有预置数据");
                }
                else
                {
                    this._curPreset = _fac.GetRelatedDevice(this._fac.ActiveDev).LocalPreSet;
                    if (this._curPreset == null)
                    {
                        AppLogHelper.Instance.WirteError("预置数据错误");
                    }
                }

                var fac = _fac.GetRelatedDevice(this._fac.ActiveDev);
                // When there is no related device, every handler receives an empty preset name.
                var localPreSet = fac == null ? null : fac.LocalPreSet;
                foreach (var item in backup)
                {
                    // Each segment string is JSON-decoded once here. Handlers such as
                    // GetDeviceName decode Data a second time, so those segments must hold a JSON
                    // string whose content is itself a JSON string.
                    var dataStr = _fileManager.GetString(item);
                    var data1 = DecryptJson(dataStr);
                    // Each segment is wrapped with its type, its once-decoded text and the active
                    // preset name before the checks and the dispatch below.
                    BackupDataAnalysis backupdataTemp = new BackupDataAnalysis()
                    {
                        DataType = item,
                        Data = data1,
                        mLocalPresetName = (localPreSet != null ? localPreSet.name.Value : "")
                    };
                    // A Preset or ChannelConfig segment marks the channel configuration as coming
                    // from the file. Without either, the defaults at the end of this method are
                    // applied.
                    if (item == BackupDataType.Preset)
                        channelConfig = true;

                    if (item == BackupDataType.ChannelConfig)
                    {
                        channelConfig = true;
                    }
                    // LimitGain is checked from the raw segment text. Each item's Data is
                    // decrypted as ProGainLimit, and items that fail to decrypt or whose channel
                    // type differs from the expected one are logged. The import continues either
                    // way.
                    if (item == BackupDataType.LimitGain)
                    {
                        var Decryptcp = JsonConvert.DeserializeObject<List<DevOperate.BackupItemBase<ProGainLimit>>>
                            (this._fileManager.GetString(BackupDataType.LimitGain));
                        if (Decryptcp.Count > 0)
                        {
                            // Items must be Input when there is no device or its main gain type is
                            // Output; otherwise they must be Output.
                            Enum_Channel_Type isInput = (devMess == null || devMess.MainGainType == MainGainType.Output) ?
                                Enum_Channel_Type.Input : Enum_Channel_Type.Output;
                            AppLogHelper.Instance.WirteInfo("LIMITGAIN:" + isInput.ToString());
                            foreach (var temp in Decryptcp)
                            {
                                var cp = EncryptionHelper.DecryptModel<ProGainLimit>(temp.Data);
                                if (cp == null)
                                {
                                    AppLogHelper.Instance.WirteError(BackupDataType.LimitGain.ToString() + "解析失败");
                                }
                                else if (cp.ChanelType != isInput)
                                {
                                    AppLogHelper.Instance.WirteError(BackupDataType.LimitGain.ToString() + "数据错误");
                                }
                            }

                        }
                    }
                    // Every GPIO item is decrypted, but only items with ItemIndex 1 and GPIO_No 3,
                    // 4 or 6 have their flags checked.
                    if (item == BackupDataType.GPIO)
                    {
                        var Decryptcp = JsonConvert.DeserializeObject<List<DevOperate.BackupItemBase<ProGpio>>>
                            (this._fileManager.GetString(BackupDataType.GPIO));
                        if (Decryptcp.Count > 0)
                        {
                            foreach (var temp in Decryptcp)
                            {
                                var cp = EncryptionHelper.DecryptModel<ProGpio>(temp.Data);
                                if (cp == null)
                                {
                                    AppLogHelper.Instance.WirteError(BackupDataType.GPIO.ToString() + "解析失败");
                                }
                                else if (cp.mData == null)
                                {
                                    // A missing mData is logged. For those three numbers it is
                                    // then replaced by a GPIOData whose flags for that number are
                                    // all 0.
                                    AppLogHelper.Instance.WirteError(BackupDataType.GPIO.ToString() + "解析失败");
                                    if (temp.ItemIndex == 1 && cp.GPIO_No == 3)
                                    {
                                        cp.mData = new GPIOData();
                                        cp.mData.NO3_ModMute = 0;
                                        cp.mData.NO3_ModUnSet = 0;
                                        cp.mData.NO3_ModMuteState = 0;
                                        cp.mData.NO3_ModMuteTog = 0;
                                    }
                                    else if (temp.ItemIndex == 1 && cp.GPIO_No == 4)
                                    {
                                        cp.mData = new GPIOData();
                                        cp.mData.NO4_ModStdby = 0;
                                        cp.mData.NO4_ModUnSet = 0;
                                        cp.mData.NO4_ModStdbyState = 0;
                                        cp.mData.NO4_ModStdbyTog = 0;
                                    }
                                    else if (temp.ItemIndex == 1 && cp.GPIO_No == 6)
                                    {
                                        cp.mData = new GPIOData();
                                        cp.mData.NO6_ModMainGainS = 0;
                                        cp.mData.NO6_ModMuteMGS = 0;
                                        cp.mData.NO6_ModStdbyMGS = 0;
                                        cp.mData.NO6_ModMute = 0;
                                        cp.mData.NO6_ModStdby = 0;
                                        cp.mData.NO6_ModUnSet = 0;
                                        cp.mData.NO6_ModMainGainStart = 0;
                                        cp.mData.NO6_ModMainGainEnd = 0;
                                        cp.mData.NO6_Invalid = 0;
                                        cp.mData.NO6_ModMuteState = 0;
                                        cp.mData.NO6_ModMainGainValue = 0;
                                        cp.mData.NO6_ModStdbyState = 0;
                                        cp.mData.NO6_ModMuteTog = 0;
                                        cp.mData.NO6_ModStdbyTog = 0;
                                    }
                                }
                                else
                                {
                                    if (temp.ItemIndex == 1 && cp.GPIO_No == 3)
                                    {
                                        // Every flag in the group must be 0 or 1, and one value
                                        // outside that range resets the whole group. For example,
                                        // NO3_ModMute = 2 with the rest at 0 logs a data error and
                                        // sets all four NO3 fields to 0.
                                        if ((cp.mData.NO3_ModMute != 0 && cp.mData.NO3_ModMute != 1) ||
                                            (cp.mData.NO3_ModUnSet != 0 && cp.mData.NO3_ModUnSet != 1) ||
                                            (cp.mData.NO3_ModMuteState != 0 && cp.mData.NO3_ModMuteState != 1) ||
                                            (cp.mData.NO3_ModMuteTog != 0 && cp.mData.NO3_ModMuteTog != 1))
                                        {
                                            AppLogHelper.Instance.WirteError(BackupDataType.GPIO.ToString() + "数据错误");
                                            cp.mData.NO3_ModMute = 0;
                                            cp.mData.NO3_ModUnSet = 0;
                                            cp.mData.NO3_ModMuteState = 0;
                                            cp.mData.NO3_ModMuteTog = 0;
                                        }
                                    }
                                    else if (temp.ItemIndex == 1 && cp.GPIO_No == 4)
                                    {
                                        if ((cp.mData.NO4_ModStdby != 0 && cp.mData.NO4_ModStdby != 1) ||
                                            (cp.mData.NO4_ModUnSet != 0 && cp.mData.NO4_ModUnSet != 1) ||
                                            (cp.mData.NO4_ModStdbyState != 0 && cp.mData.NO4_ModStdbyState != 1) ||
                                            (cp.mData.NO4_ModStdbyTog != 0 && cp.mData.NO4_ModStdbyTog != 1))
                                        {
                                            AppLogHelper.Instance.WirteError(BackupDataType.GPIO.ToString() + "数据错误");
                                            cp.mData.NO4_ModStdby = 0;
                                            cp.mData.NO4_ModUnSet = 0;
                                            cp.mData.NO4_ModStdbyState = 0;
                                            cp.mData.NO4_ModStdbyTog = 0;
                                        }
                                    }
                                    else if (temp.ItemIndex == 1 && cp.GPIO_No == 6)
                                    {
                                        // Applies the same 0-or-1 rule to all fourteen NO6 flags,
                                        // and one bad flag resets all of them.
                                        if ((cp.mData.NO6_ModMainGainS != 0 && cp.mData.NO6_ModMainGainS != 1) ||
                                            (cp.mData.NO6_ModMuteMGS != 0 && cp.mData.NO6_ModMuteMGS != 1) ||
                                            (cp.mData.NO6_ModStdbyMGS != 0 && cp.mData.NO6_ModStdbyMGS != 1) ||
                                            (cp.mData.NO6_ModMute != 0 && cp.mData.NO6_ModMute != 1) ||
                                            (cp.mData.NO6_ModStdby != 0 && cp.mData.NO6_ModStdby != 1) ||
                                            (cp.mData.NO6_ModUnSet != 0 && cp.mData.NO6_ModUnSet != 1) ||
                                            (cp.mData.NO6_ModMainGainStart != 0 && cp.mData.NO6_ModMainGainStart != 1) ||
                                            (cp.mData.NO6_ModMainGainEnd != 0 && cp.mData.NO6_ModMainGainEnd != 1) ||
                                            (cp.mData.NO6_Invalid != 0 && cp.mData.NO6_Invalid != 1) ||
                                            (cp.mData.NO6_ModMuteState != 0 && cp.mData.NO6_ModMuteState != 1) ||
                                            (cp.mData.NO6_ModMainGainValue != 0 && cp.mData.NO6_ModMainGainValue != 1) ||
                                            (cp.mData.NO6_ModStdbyState != 0 && cp.mData.NO6_ModStdbyState != 1) ||
                                            (cp.mData.NO6_ModMuteTog != 0 && cp.mData.NO6_ModMuteTog != 1) ||
                                            (cp.mData.NO6_ModStdbyTog != 0 && cp.mData.NO6_ModStdbyTog != 1))
                                        {
                                            AppLogHelper.Instance.WirteError(BackupDataType.GPIO.ToString() + "数据错误");
                                            cp.mData.NO6_ModMainGainS = 0;
                                            cp.mData.NO6_ModMuteMGS = 0;
                                            cp.mData.NO6_ModStdbyMGS = 0;
                                            cp.mData.NO6_ModMute = 0;
                                            cp.mData.NO6_ModStdby = 0;
                                            cp.mData.NO6_ModUnSet = 0;
                                            cp.mData.NO6_ModMainGainStart = 0;
                                            cp.mData.NO6_ModMainGainEnd = 0;
                                            cp.mData.NO6_Invalid = 0;
                                            cp.mData.NO6_ModMuteState = 0;
                                            cp.mData.NO6_ModMainGainValue = 0;
                                            cp.mData.NO6_ModStdbyState = 0;
                                            cp.mData.NO6_ModMuteTog = 0;
                                            cp.mData.NO6_ModStdbyTog = 0;
                                        }
                                    }
                                }

                            }
                        }
                    }
                    // AMPSetting items are only decrypted as AMPCHFiter as a test; items that fail
                    // are logged.
                    if (item == BackupDataType.AMPSetting)
                    {
                        var Decryptcp = JsonConvert.DeserializeObject<List<DevOperate.BackupItemBase<AMPCHFiter>>>
                            (this._fileManager.GetString(BackupDataType.AMPSetting));
                        if (Decryptcp.Count > 0)
                        {
                            foreach (var temp in Decryptcp)
                            {
                                var cp = EncryptionHelper.DecryptModel<AMPCHFiter>(temp.Data);
                                if (cp == null)
                                {
                                    AppLogHelper.Instance.WirteError(BackupDataType.AMPSetting.ToString() + "解析失败");
                                }
                            }
                        }
                    }

                    // Restores the segment into _backupDataStruct through its handler. A parse
                    // error inside a handler ends the whole import with false through the catch.
                    FrameMaps[backupdataTemp.DataType].Invoke(backupdataTemp);

                    // Runs after GetMainGain has stored the value, so the lock check sees the
                    // imported gain.
                    if (item == BackupDataType.MainGain)
                    {
                        // With main gain locked the value is forced to 0.
                        if (devMess.MainGainLock == true && _backupDataStruct.MainGain != 0)
                        {
                            _backupDataStruct.MainGain = 0;
                            AppLogHelper.Instance.WirteError(BackupDataType.MainGain.ToString() + "数据错误");
                        }
                    }
                }

                if (!channelConfig)
                {
                    #region 如果没有channelConfig 给infos【i】.ChanelConfig赋默认值

                    // Each info of type Left_Right_Out, Three_Out or Four_Out gets ChanelConfig
                    // set to that type's byte value; infos of any other type keep their current
                    // value.
                    for (int i = 0; i < devMess.Infos.Count; i++)
                    {
                        if (devMess.Infos[i].type == OperateDevice.Left_Right_Out)
                        {
                            devMess.Infos[i].ChanelConfig = ((byte)OperateDevice.Left_Right_Out);
                            continue;
                        }
                        else if (devMess.Infos[i].type == OperateDevice.Three_Out)
                        {
                            devMess.Infos[i].ChanelConfig = ((byte)OperateDevice.Three_Out);
                            continue;
                        }
                        else if (devMess.Infos[i].type == OperateDevice.Four_Out)
                        {
                            devMess.Infos[i].ChanelConfig = (byte)OperateDevice.Four_Out;
                            continue;
                        }
                    }
                    #endregion
                }
                // Also returns true when the related device or its preset was missing, because
                // those cases were only logged.
                return true;
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.Message);
                AppLogHelper.Instance.WirteError(ex.Message + ex.StackTrace);
                channelConfig = false;
                return false;
            }
        }
        /// <summary>
        /// Takes ProductName only when the field is still null, so a value already in the struct is
        /// kept. The type is appended in every case.
        /// </summary>
        private void SetDeviceName(DevMess devMess)
        {
            if (_backupDataStruct.DeviceName == null)
                _backupDataStruct.DeviceName = devMess.ProductName;
            _backupDataTypes.Add(BackupDataType.DeviceName);
        }
        private void SetFactoryName(DevMess devMess)
        {
            if (_backupDataStruct.FactoryName == null)
                _backupDataStruct.FactoryName = devMess.ProjectName;
            _backupDataTypes.Add(BackupDataType.FactoryName);
        }
        /// <summary>
        /// Here 0 counts as unset, so a stored gain of 0 is replaced by the device's MainGain
        /// value.
        /// </summary>
        private void SetMainGain(DevMess devMess)
        {
            if (_backupDataStruct.MainGain == 0)
                _backupDataStruct.MainGain = devMess.MainGain.Value;
            _backupDataTypes.Add(BackupDataType.MainGain);
        }
        /// <summary>
        /// Same rule as SetMainGain: a standby state of 0 is replaced by the device's Standby
        /// value.
        /// </summary>
        private void SetStandbyState(DevMess devMess)
        {
            if (_backupDataStruct.StandbyState == 0)
                _backupDataStruct.StandbyState = devMess.Standby.Value;
            _backupDataTypes.Add(BackupDataType.StandbyState);
        }
        private void SetChannelConfig(DevMess devMess)
        {
            // With no Infos, neither the field nor the type is added, so no ChannelConfig segment
            // is written.
            if (devMess.Infos == null) return;
            if (_backupDataStruct.ChannelConfig == null)
            {
                // One byte per info, in the order of Infos.
                _backupDataStruct.ChannelConfig = devMess.Infos.Select(p => p.ChanelConfig).ToArray();
            }

            _backupDataTypes.Add(BackupDataType.ChannelConfig);
        }
        private void SetAutoStandby(DevMess devMess)
        {

            // A device without AutoStandby adds neither the value nor the type.
            if (null == devMess.AutoStandby) return;
            if (_backupDataStruct.AutoStandby == null)
            {
                // Only the first byte from BitConverter is kept, which is the low byte on
                // little-endian machines. A value of 300 (0x012C) is stored as 44 (0x2C).
                _backupDataStruct.AutoStandby = BitConverter.GetBytes(devMess.AutoStandby.mValue)[0];
            }

            _backupDataTypes.Add(BackupDataType.AutoStandby);
        }
        private void SetLink(DevMess devMess)
        {
            if (_backupDataStruct.mLink == null)
                _backupDataStruct.mLink = devMess.Link;
            _backupDataTypes.Add(BackupDataType.Link);
        }
        /// <summary>
        /// Wraps the device's GUID, serial number, product name and its preset string, built with
        /// the default password, in a one-element cipher list.
        /// </summary>
        private void SetPresets(DevMess devMess)
        {
            if (_backupDataStruct.mPresetCipher == null)
                _backupDataStruct.mPresetCipher = new List<DeviceCipher>
                  {
                    new DeviceCipher()
                      {
                        DeviceGUID = devMess.DeviceGUID,
                        DeviceSN = devMess.DeviceSN,
                        Name = devMess.ProductName,
                        Base64Str = devMess.CreatePresetString(EncryptionHelper.DefaultPassword),
                      }
                  };
            _backupDataTypes.Add(BackupDataType.Preset);
        }
        /// <summary>
        /// Same shape as SetPresets, except that the preset string is built with the extra true
        /// argument.
        /// </summary>
        private void SetCurrentPresets(DevMess devMess)
        {
            if (_backupDataStruct.mCurPresetCipher == null)
                _backupDataStruct.mCurPresetCipher = new List<DeviceCipher>
                  {
                    new DeviceCipher()
                      {
                        DeviceGUID = devMess.DeviceGUID,
                        DeviceSN = devMess.DeviceSN,
                        Name = devMess.ProductName,
                        Base64Str = devMess.CreatePresetString(EncryptionHelper.DefaultPassword,true),
                      }
                  };
            _backupDataTypes.Add(BackupDataType.CurPreset);
        }
        private void SetSpeakerPresets(DevMess devMess)
        {
            if (_backupDataStruct.SpkConfig == null)
                _backupDataStruct.SpkConfig = DevSpeakerPreset.CreateSpeakerConfigString(devMess.mSpeakerPreSet);
            _backupDataTypes.Add(BackupDataType.SpeakerConfig);
        }
        private void SetAMPInfo(DevMess devMess)
        {
            if (_backupDataStruct.ampScheme == null)
                _backupDataStruct.ampScheme = devMess.CreateAmpParamString(EncryptionHelper.DefaultPassword);
            _backupDataTypes.Add(BackupDataType.AMPInfo);
        }
        private void SetAMPSettingInfo(DevMess devMess)
        {
            if (_backupDataStruct.AMPSettingkey == null)
                _backupDataStruct.AMPSettingkey = devMess.CreateAmpSettingString();
            _backupDataTypes.Add(BackupDataType.AMPSetting);
        }
        /// <summary>
        /// Two keys, from mGpis and mGpos, each filled only if it is still null; one GPIO type
        /// covers both of them.
        /// </summary>
        private void SetGPIO(DevMess devMess)
        {
            if (_backupDataStruct.gpiosKey == null)
                _backupDataStruct.gpiosKey = devMess.GPIOsToKey(devMess.mGpis, EncryptionHelper.DefaultPassword);
            if (_backupDataStruct.gposKey == null)
                _backupDataStruct.gposKey = devMess.GPIOsToKey(devMess.mGpos, EncryptionHelper.DefaultPassword);
            _backupDataTypes.Add(BackupDataType.GPIO);
        }

        /// <summary>
        /// Built with the default password. ImportBackupData later decrypts the items of this
        /// segment as ProGainLimit to check them.
        /// </summary>
        private void SetLimitGain(DevMess devMess)
        {
            if (_backupDataStruct.LimitGain == null)
                _backupDataStruct.LimitGain = devMess.CreateLimitGainParamString(EncryptionHelper.DefaultPassword);
            _backupDataTypes.Add(BackupDataType.LimitGain);
        }

        /// <summary>
        /// The customer info is encoded with the default password and stored as text.
        /// </summary>
        private void SetCustomerInfo(DevMess devMess)
        {
            if (_backupDataStruct.CustomerInfo == null)
                _backupDataStruct.CustomerInfo = DevMess.CreateBase64String(devMess.CustomerInfo, EncryptionHelper.DefaultPassword);
            _backupDataTypes.Add(BackupDataType.CustomerInfo);
        }

        /// <summary>
        /// Instead of storing the segment text, the cipher is loaded into a new DevMess and created
        /// again from it with the default password.
        /// </summary>
        private void GetDevice(BackupDataAnalysis backupdata)
        {
            var cipher = JsonConvert.DeserializeObject<DeviceCipher>(backupdata.Data);
            var dm = new DevMess();
            dm.CreateDevMessFromDeviceCipher(cipher);
            _backupDataStruct.mDeviceCipher = dm.CreateDeviceCipher(EncryptionHelper.DefaultPassword);
        }

        /// <summary>
        /// Preset segments are kept as deserialized cipher lists rather than as text.
        /// </summary>
        private void GetPreset(BackupDataAnalysis backupdata)
        {
            _backupDataStruct.mPresetCipher = JsonConvert.DeserializeObject<List<DeviceCipher>>(backupdata.Data);
        }

        private void GetCurrentPreset(BackupDataAnalysis backupdata)
        {
            _backupDataStruct.mCurPresetCipher = JsonConvert.DeserializeObject<List<DeviceCipher>>(backupdata.Data);
        }

        private void GetDeviceName(BackupDataAnalysis backupdata)
        {
            _backupDataStruct.DeviceName = DecryptJson(backupdata.Data);
        }
        private void GetFactoryName(BackupDataAnalysis backupdata)
        {
            _backupDataStruct.FactoryName = DecryptJson(backupdata.Data);
        }
        /// <summary>
        /// The value is decoded twice as JSON (once in ImportBackupData, once here) and then passed
        /// to int.Parse. Non-numeric text throws and fails the import.
        /// </summary>
        private void GetMainGain(BackupDataAnalysis backupdata)
        {
            _backupDataStruct.MainGain = int.Parse(DecryptJson(backupdata.Data));
        }
        private void GetStandbyState(BackupDataAnalysis backupdata)
        {
            _backupDataStruct.StandbyState = int.Parse(DecryptJson(backupdata.Data));
        }
        private void GetLink(BackupDataAnalysis backupdata)
        {
            _backupDataStruct.mLink = new LinkStru(EncryptionHelper.DefaultPassword, backupdata.Data);

        }
        /// <summary>
        /// Stores the text that ImportBackupData decoded once, with no further parsing.
        /// </summary>
        private void GetSpeakerPresets(BackupDataAnalysis backupdata)
        {
            _backupDataStruct.SpkConfig = backupdata.Data;
        }
        private void GetAMPInfo(BackupDataAnalysis backupdata)
        {
            _backupDataStruct.ampScheme = backupdata.Data;
        }
        private void GetAMPSetting(BackupDataAnalysis backupdata)
        {
            _backupDataStruct.AMPSettingkey = backupdata.Data;
        }
        /// <summary>
        /// ItemIndex 0 fills gpiosKey and 1 fills gposKey, matching the indexes used on export; any
        /// other index stores nothing.
        /// </summary>
        private void GetGPIO(BackupDataAnalysis backupdata)
        {
            if (backupdata.ItemIndex == 0)
            {
                _backupDataStruct.gpiosKey = backupdata.Data;
            }
            else if (1 == backupdata.ItemIndex)
            {
                _backupDataStruct.gposKey = backupdata.Data;
            }


        }
        private void GetLimitGain(BackupDataAnalysis backupdata)
        {
            _backupDataStruct.LimitGain = backupdata.Data;
        }
        /// <summary>
        /// Parses the decimal text and keeps the first byte, so "300" becomes 44 on little-endian
        /// hardware, the same reduction SetAutoStandby applies.
        /// </summary>
        private void GetAutoStanby(BackupDataAnalysis backupdata)
        {
            _backupDataStruct.AutoStandby = BitConverter.GetBytes(int.Parse(DecryptJson(backupdata.Data)))[0];
        }
        private void GetChannelConfig(BackupDataAnalysis backupdata)
        {
            _backupDataStruct.ChannelConfig = DecryptJson(backupdata.Data).Select(p => (byte)p).ToArray();
        }
        private void GetCustomerInfo(BackupDataAnalysis backupdata)
        {
            _backupDataStruct.CustomerInfo = backupdata.Data;
        }
        /// <summary>
        /// 按type写入
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="data"></param>
        /// <param name="type"></param>
        private void WriteString<T>(T data, BackupDataType type)
        {
            // Without a file manager the write is skipped without error. The segment is named by
            // the type's ToString.
            if (this._fileManager != null)
            {
                this._fileManager.WriteString(data, type.ToString());
            }
        }
        private void WriteStringForIndex<T>(T data, BackupDataType type, int index)
        {
            if (this._fileManager != null)
            {
                // Same as WriteString, except that the index separates several items stored under
                // one type name.
                this._fileManager.WriteStringForIndex(data, type.ToString(), index);
            }
        }
        /// <summary>
        /// Only deserializes a JSON string literal: the text "\"abc\"" yields abc.
        /// </summary>
        private string DecryptJson(string json)
        {
            string Decrypt = default(string);
            Decrypt = JsonConvert.DeserializeObject<string>(json);
            return Decrypt;
        }
        private void WriteStringAuto<T>(T data, BackupDataType type)
        {
        }
        /// <summary>
        /// Ignores dm and returns the frame that this.Clear builds for devRelated.
        /// </summary>
        DataFrame ClearPresets(DevMess dm, DevRelatedInfo devRelated)
        {
            return this.Clear(devRelated);
        }
        void SyncParamEnd(DevMess dm, DevRelatedInfo devRelated)
        {
        }
        /// <summary>
        /// If src has the key, target is emptied and left with just that one entry. If not, the key
        /// is logged as a warning and target stays as it was. Either way the caller gets the frame
        /// from Clear(devRelated, true).
        /// </summary>
        DataFrame DictCopy<T>(Dictionary<string, T> target, Dictionary<string, T> src, string key, DevRelatedInfo devRelated)
        {
            if (src.ContainsKey(key))
            {
                target.Clear();
                target[key] = src[key];
            }
            else
            {
                AppLogHelper.Instance.WirteWarn(key);
            }
            return this.Clear(devRelated, true);
        }

        /// <summary>
        /// 转换
        /// </summary>
        /// <param name="selectedItem"></param>
        /// <returns></returns>
        public Queue<DataFrame> SpeakPresetToDataFramelist(DevMess devMess, DevRelatedInfo devRelated)
        {
            // Starts a new queue on each call; EnqueueDelete and EnqueueSetting append to
            // whichever queue was created last.
            _tempDic = new Queue<DataFrame>();
            var data = _backupDataStruct.SpkConfig;
            var device = devMess;
            // Outputs are processed before inputs, so all output frames come first in the queue.
            List<Enum_Channel_Type> lstChannelType = new List<Enum_Channel_Type> {
                Enum_Channel_Type.Output,
                Enum_Channel_Type.Input
            };
            lstChannelType.ForEach(p =>
             {
                 // An info belongs to channel type p when its type's numeric value is one above
                 // p's; for example, a type of 3 belongs to the channel type whose value is 2.
                 var lsinfo = device.Infos.Where(k => ((int)k.type - 1) == ((int)p));
                 int count = lsinfo.Count();
                 // fds holds the configuration slots for this channel type and count; their Index
                 // values drive the reassignments below.
                 var fds = RebuildChannelConfig(p, device.ChannelConfigType, count);
                 string[] names = null;
                 // Without a speaker configuration in _backupDataStruct, nothing is queued for
                 // this channel type.
                 if (data != null)
                 {
                     if (lsinfo.Count() != 0)
                     {
                         if (lsinfo.Count() > fds.Count)
                         { //扩容  lsname未修改  chealname数组已修改 名称可能不一致
                             // Infos past the first fds.Count get ChannelConfigIndex values that
                             // cycle through the slot indexes plus one, while the first fds.Count
                             // infos keep theirs. With 5 infos and slots indexed 0 and 1, the
                             // three extra infos get 1, 2 and 1.
                             var undoAry = lsinfo.Skip(fds.Count).ToArray();
                             var n = 0;
                             do
                             {
                                 for (int i = 0; i < fds.Count; i++)
                                 {
                                     if (n < undoAry.Count())
                                     {
                                         undoAry[n].ChannelConfigIndex = (byte)(fds[i].Index + 1);
                                         n++;
                                     }

                                 }
                             }
                             while (n < undoAry.Count());
                         }
                         else
                         {  //剪裁 需改变扬声器的名字
                             // sp holds the slots beyond the channel count, and the loop below
                             // reassigns each one's Index from entries of fds.
                             var sp = fds.Skip(lsinfo.Count()).ToList();
                             sp.ForEach(j =>
                             {
                                 var sn = sp.Where(k => k.Index == j.Index);
                                 if (sn.Count() > 0)
                                 {
                                     var n = 0;
                                     do
                                     {
                                         sn.All(k =>
                                         {
                                             if (n < fds.Count())
                                             {
                                                 fds[fds.IndexOf(j)].Index = fds[n].Index;
                                                 n++;
                                             }
                                             return n < fds.Count() && fds[n].Index == j.Index;
                                         });
                                     }
                                     while (n < fds.Count());
                                 }
                                 else
                                 {
                                     fds[fds.IndexOf(j)].Index = fds[0].Index;
                                 }
                             });

                         }
                     }
                     // For each info, two frames are queued in order: the channel-info Set frame
                     // carrying its ChannelConfigIndex, then the frame DictCopy returns after
                     // copying that info's name entry.
                     if (count != 0)
                     {
                         lsinfo.ToList().ForEach(k =>
                        {
                            var df = DataProvider.GetChannelInfo(k.ID, new { Index = k.ChannelConfigIndex },
                                new ChannelPresetWorker(devMess, k.type), 0x00, DevOperate.ActionFlag.Set, (ushort)devRelated.ChangeSerialNumber);
                            // The name key is the channel type name, a bar, and the zero-based
                            // slot; for example, Output with ChannelConfigIndex 2 looks up
                            // "Output|1".
                            var dfs = this.DictCopy<ArrayList>(df._ExtensionParams, data.m_ChannelNames, p + "|" + (k.ChannelConfigIndex - 1), devRelated);
                            this._tempDic.Enqueue(df);
                            this._tempDic.Enqueue(dfs);
                        });
                     }


                 }
             });
            this.SyncParamEnd(devMess, devRelated);
            // Returns the same queue object held in _tempDic, so later Enqueue* calls keep adding
            // to it.
            return this._tempDic;
        }



        /// <summary>
        /// A non-zero err records failure and leaves the counters and lastTime unchanged. An err of
        /// 0 records success, counts one more acknowledged frame while below _dataLength, publishes
        /// download progress on MainDispatch and restarts the timeout window.
        /// </summary>
        void DataReceive_RecAckEvents(string key, uint err)
        {
            this._OperaResult = err == 0;
            if (err == 0)
            {
                if (this._tempDataFrameNum < this._dataLength)
                {
                    this._progressNum = ++this._tempDataFrameNum;
                    var ib = this._progressNum / this._dataLength;
                    this._eventAggregator.GetEvent<MainDispatch>().Publish(new DispatchEventArgs(ib, DispatchChannel.DownLoad, BackupAction.Write));
                }

                this.lastTime = DateTime.Now;
            }
        }



        /// <summary>
        /// Needs _curPreset from ImportBackupData. mess generates the frames with the Set flag from
        /// that preset wrapped in a DeviceArchive.
        /// </summary>
        Queue<DataFrame> SysncCurrentPreset(DevMess mess, DevRelatedInfo info)
        {
            return mess.DataFrameGen(new DeviceArchive(_curPreset), DevOperate.ActionFlag.Set, false, false, false, false);



        }



        /// <summary>
        /// Detaches the timeout handler, then ends readMark.
        /// </summary>
        void EndRecAckEvents()
        {
            this.tmTimeOut.Elapsed -= TmTimeOut_Elapsed;
            readMark.End();
        }

        /// <summary>
        /// Only a pending result (null) can time out. The limit is SendFrequency/1000 plus
        /// SendTimeOut, compared with the elapsed time truncated to whole seconds. With 500 and 3
        /// the limit is 3.5, so 3.9 s elapsed (3) keeps waiting and 4.0 s (4) sets the result to
        /// failure.
        /// </summary>
        void TmTimeOut_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (this._OperaResult == null)
            {
                var sp = DateTime.Now.Subtract(this.lastTime);

                var p = (this._fac.Setting.SendFrequency / 1000.0) + this._fac.Setting.SendTimeOut;

                if ((int)sp.TotalSeconds > p)
                {
                    this._OperaResult = false;
                }
            }
        }

        /// <summary>
        /// Saves the preset found by ImportBackupData under the device's serial number, so
        /// _curPreset must already be set.
        /// </summary>
        bool SaveFactory(DevMess dm)
        {
            return this._curPreset.Save(dm.DeviceSN);
        }

        /// <summary>
        /// Appends to the queue created by the last SpeakPresetToDataFramelist call, so that call
        /// must come first.
        /// </summary>
        void EnqueueDelete(string guid)
        {
            var df = this.Delete(old: guid, self: false);
            this._tempDic.Enqueue(df);
        }

        /// <summary>
        /// Like EnqueueDelete, this needs _tempDic to have been created by
        /// SpeakPresetToDataFramelist.
        /// </summary>
        void EnqueueSetting()
        {
            var ds = this.GetSetting();
            this._tempDic.Enqueue(ds);
        }

    }
}
