// Another version's speaker preset file and device code: the binary channel record reader
// (ParsingSpeakerdata and its Read* steps), the send of a record to that version's amplifier
// (ExportChannelData, UpdateAndSend over its SpeakerSetting/mtxSendMsg) and the reset of that
// version's preset fields (ResetAction). Nothing calls them; this version's preset files are the
// JSON SpeakerPresetModel the speaker preset dialog writes and imports. Left out of the build.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using DevOperate;
using Mconsole.Commom;
using Mconsole.Commom.ConfigOperate;
using Mconsole.Commom.Interface;
using Mconsole.Commom.Log;
using Mconsole.Commom.Messager;
using Mconsole.Controls.Message;
using Mconsole.Modules.LogOperate;
using Mconsole.Modules.Models;
using Mconsole.Modules.Models.FunctionModule.FunctionChildModule;
using Mconsole.Modules.Resources;
using Mconsole.Modules.Views.Function;
using Mconsole.RBAC;
using Mconsole.RBAC.ManageBasics;
using Newtonsoft.Json;
using Prism.Commands;
using Prism.Services.Dialogs;
using AMPOperate = DevOperate.AMPOperate;
using StringHelper = AppHelper.StringHelper;

namespace Mconsole.Modules.ViewModels
{
    public partial class ImportSpkPresetViewModel
    {
        // The other version's preset slot headers read from its device, once at the top of
        // OnDialogOpened.
        private void ReadSlotHeaders(IDialogParameters parameters)
        {
            // The headers arrive as the "allpresetHeadRoot" dialog parameter; when it is absent,
            // Items is left as it was and no slot list is built.
            var PresetPase = parameters.GetValue<SpkPresetPader[]>("allpresetHeadRoot");
            if (PresetPase != null)
            {
                // Items is replaced rather than cleared, so anything bound to the old collection
                // stops seeing changes.
                Items = new ObservableCollection<SelectableItem>();
                List<string> stlist = new List<string>();
                // Only the first header sets the slot count: with PresetPase[0].spkPresetNum = 3
                // the names are "1", "2" and "3", all of them disabled at first.
                for (int i = 0; i < PresetPase[0].spkPresetNum; i++)
                    stlist.Add((i + 1).ToString());

                foreach (var itemst in stlist)
                {
                    SelectableItem item = new SelectableItem();
                    item.Name = itemst;
                    item.IsEnabled = false;
                    Items.Add(item);
                }

                // Each header is scanned for a slot with a nonzero presetMask entry, and that
                // slot's item is enabled. Item j is reached by the same index, so header slot 0
                // maps to item "1".
                for (int i = 0; i < PresetPase.Length; i++)
                {
                    for (int j = 0; j < PresetPase[i].spkPresetNum; j++)
                    {
                        if (PresetPase[i].presetMask[j] != 0)
                        {
                            Items[j].IsEnabled = true;
                            // The break leaves the inner loop at the first nonzero mask, so each
                            // header enables at most one item: its lowest occupied slot.
                            break;
                        }

                    }
                }
            }

        }

        // The other version's "localfile" branch of OnDialogOpened: its binary preset file.
        private void ReadLocalFile()
        {
                SaveSpkData fileSpkData;
                // The whole file is already in memory as SpeakerPresetList.FileBytes, and
                // SaveSpkData reads its structure from that stream.
                using (MemoryStream ms = new MemoryStream(SpeakerPresetList.FileBytes))
                {
                    BinaryReader br = new BinaryReader(ms);
                    fileSpkData = new SaveSpkData(br);
                }
                // The channel parameters are turned into JSON with the shared defaultGson
                // serializer, and that JSON is read back as a SpeakerPresetModel. This hands the
                // binary file's data to the same model the JSON preset files use.
                _presetFile = JsonConvert.DeserializeObject<SpeakerPresetModel>(ConfigHelper.defaultGson.ToJson(fileSpkData.spk_preset_param, typeof(SpkPresetParam[])));

                SpkData = fileSpkData.savedspkdata;

                if (SpkData.DeviceDspVer == 0)
                {
                    //设备导出的预设文件
                    IsDevPreset = true;
                }
        }

        // The other version's "web" branch of OnDialogOpened: a preset read from its device's flash.
        private void ReadWebPreset(IDialogParameters parameters, string param, SpkPresetPader[] PresetPase)
        {
            // Only the "web" source takes this path; for any other param value the method does
            // nothing.
            if (param != null && param.Equals("web"))
            {
                if (PresetPase != null)
                {
                    // The "presetid" slot is checked against the first header's mask. An empty
                    // slot closes the dialog with OK plus a tip ("msg", "MsgType") instead of
                    // reading, and the return means no device read is started.
                    if (PresetPase[0].presetMask[parameters.GetValue<int>("presetid")] == 0)
                    {

                        IDialogResult resultinfo = new DialogResult(ButtonResult.OK);
                        resultinfo.Parameters.Add("msg", "There isn't preset file in the index you selected");
                        resultinfo.Parameters.Add("MsgType", enumMsgType.提示);
                        base.RaiseRequestClose(resultinfo);
                        return;
                    }
                }


                // The read runs as the WindowAction of a wait window, so the user sees the
                // "Doingnow" message while the device is busy.
                Action action = async () =>
                {
                    ShowWindow showWindow = new ShowWindow();
                    showWindow.ShowWaitMessage(new ShowWindowMessage()
                    {
                        Message = I18n.Instance.Doingnow,
                        Parameters = new DialogParameters()
                        {
                            { "WindowAction", (Action)(() => {
                                // These two device types give up the preset as raw flash. The
                                // others export it through a speaker action.
                                if (_AMPOperate.device.deviceType == DeviceTypes.mxa2804 || _AMPOperate.device.deviceType == DeviceTypes.gxd804p2)
                                {
                                    byte[] spkdata = new byte[2048 ];
                                    // The flash position scales with the "presetHeadRoot" slot in
                                    // 40 * 1024 steps, so slot 2 gives 81920. The bytes that come
                                    // back in result go straight to ImportSpkPresetFileRe.
                                    _AMPOperate.ReadFlash((uint)(40 * 1024), spkdata, out byte[] result
                                            , ((int)parameters.GetValue<object>("presetHeadRoot")) * 40 * 1024,
                                            (int)(40 * 1024),
                                            0, true);
                                    ImportSpkPresetFileRe(result);
                                }
                                else
                                {
                                    AMPOperate ampOperatev = _AMPOperate as AMPOperate;
                                    // The export names the slot one-based (presetHeadRoot + 1).
                                    // Only a reply with code 0 is imported, after its uint[]
                                    // content has been turned into bytes; any other code is
                                    // dropped without a message.
                                    ampOperatev.DeviceAction(DevOperate.SpeakerAction.exportOrg, null, (results, args) =>
                                    {
                                        if (results.code == 0)
                                        {
                                            var datas = (uint[])results.content;
                                            var bytes = TCPPacket.FormatUintToBit(datas);
                                            ImportSpkPresetFileRe(bytes);
                                        }




                                    }, "", spkPresetId: ((int)parameters.GetValue<object>("presetHeadRoot")) + 1);
                                }

                            }) }
                        },
                    }, true);
                };

                action();

            }
        }

        //初始化
        private void ResetAction(SpeakerPresetList model)
        {
            // All five per-preset fields are set back to zero on the model passed in.
            model.Delay = 0;
            model.StandByAuto = 0;
            model.VolumeIndependence = 0;
            model.InputSrouceIndependence = 0;
            model.VolumeDelayIndependence = 0;

        }

        #region  解析配置文件

        /// <summary>
        /// 解析设备配置文件
        /// </summary>
        /// <param name="datas">文件字符数组</param>
        /// <param name="channel">声道名称：IN1--IN2--OUT1--OUT4，GROUP1--GROUP2</param>
        /// <returns></returns>
        public SpkPresetParam ParsingSpeakerdata(byte[] datas, string channel,bool FirValid,int version)
        {
            // The record is read field by field in a fixed order that must match the file's
            // layout. Moving or skipping one Read* call shifts every field after it.
            try
            {

                using (var memoryStream = new MemoryStream(datas))
                using (var reader = new BinaryReader(memoryStream))
                {
                    SpkPresetParam param = new SpkPresetParam();
                    param.ChannelName = channel;
                    param.Gain = ReadGain(reader);
                    param.Bypass = ReadBypass(reader);
                    param.Peqs = ReadPeqs(reader, channel);
                    //高通低通
                    param.Hlpf = ReadHlpf(reader);
                    //rms&peak
                    param.RmsDrc = ReadRmsDrc(reader);
                    param.PeakDrc = ReadPeakDrc(reader);
                    //延时
                    param.Delay = ReadDelay(reader);
                    param.Name64Bit = ReadName64Bit(reader);
                    param.FIRData = ReadFIRData(reader);
                    return param;
                }
            }
            catch (Exception ex)
            {
                // Any failure, such as a record that runs out of bytes, is logged as an error with
                // the reader's exception text, and the method returns null. Callers must check for
                // null.
                MessageOperat.AddMessageOperate(
                   clsLanguageManager.Instance.GetCurLanguage("SpeakerPreset.OpenFile") + ex.Message,
                   enumMsgLevel.Error, this.GetType().FullName + ":" + "DecompileSettingToData");
                return null;
            }
        }
    private Gain ReadGain(BinaryReader brd)
    {
            Gain gain = new Gain();

            // The gain layout depends on the device. When it lists parameter type 0x0A with item
            // 0, gain is a signed byte followed by a 4-byte mute (5 bytes). Otherwise it is two
            // unsigned bytes. Mute is true only when the mute value is exactly 1.
            if (_AMPOperate.device.ts_param_real_pts.Any(p => p.type == (byte)0x0A/*COMMAND_SPK_PARAM_SIT_VOL*/ && p.item == (byte)0x00 /* Gain */))
            {
                gain.Value = brd.ReadSByte();
                gain.Mute = brd.ReadUInt32() == 1;
            }
            else
            {
                gain.Value = brd.ReadByte();
                gain.Mute = brd.ReadByte() == 1;
            }
            return gain;
    }

    private Bypass ReadBypass(BinaryReader brd)
        {
            Bypass bypass = new Bypass();

            // Bypass takes 8 bytes, two 32-bit words.
            bypass.AllBypass = brd.ReadUInt32();
            bypass.Bypass = brd.ReadUInt32();

            return bypass;

        }

        private Peq[] ReadPeqs(BinaryReader brd, string channelName)
        {
            // A record holds 14 bands of 20 bytes each. Bands are numbered from 1, and band j is
            // stored at index j - 1.
            Peq[] peqs = new Peq[14];
            for (int j = 1; j <= peqs.Length; j++)
            {
                // The first word of each band is read only to move past it; it is not stored.
                int x = brd.ReadInt32();
                var q = brd.ReadUInt32();
                var g = brd.ReadUInt32();
                var t = brd.ReadByte();
                var a = brd.ReadByte();
                var r = brd.ReadByte();
                var o = brd.ReadByte();
                var f = brd.ReadUInt32();
                // Gain is stored in hundredths and rounded by Convert.ToInt32, which rounds halves
                // to even: 250 gives 2.5, then 2, and 350 gives 4. The byte t sets LpValid and r
                // sets HpValid.
                peqs[j - 1] = new Peq()
                {
                    Number = j,
                    Freq = f,
                    Gain = Convert.ToInt32((double)g / (double)100),
                    Q = SbFileToDevData.DataToDouble(q),
                    Type = EnumPeqType.GetEnum(o),
                    FilterFor = (EnumPeqFilterSpeed)a,
                    HpValid = r == 1,
                    LpValid = t == 1
                };
            }
            return peqs;

        }

        private Hlpf ReadHlpf(BinaryReader brd)
        {
            Hlpf hlpf = new Hlpf();

            // Each valid flag is true only for the value 1. The block is 16 bytes, with the slopes
            // as 32-bit enum values.
            hlpf.HpValid = brd.ReadUInt32() == 1;
            hlpf.HpSlop = (EnumHlpfSlope)brd.ReadInt32();
            hlpf.LpValid = brd.ReadUInt32() == 1;
            hlpf.LpSlop = (EnumHlpfSlope)brd.ReadInt32();

            return hlpf;

        }

        private RmsDrc ReadRmsDrc(BinaryReader brd)
        {
            RmsDrc rmsd = new RmsDrc();

            // The block is 20 bytes: attack, ratio, release, threshold and valid. Ratio and
            // threshold are decoded by SbFileToDevData.DataToDouble, and any nonzero valid word
            // counts as enabled.
            rmsd.Attack = brd.ReadUInt32();
            rmsd.Ratio = SbFileToDevData.DataToDouble(brd.ReadUInt32());
            rmsd.Release = brd.ReadUInt32();
            rmsd.Threshold = SbFileToDevData.DataToDouble(brd.ReadUInt32());
            rmsd.Valid = brd.ReadUInt32() > 0;

            return rmsd;

        }

        private PeakDrc ReadPeakDrc(BinaryReader brd)
        {
            PeakDrc rmsd = new PeakDrc();

            // The layout matches the RMS block, so a peak record is also 20 bytes.
            rmsd.Attack = brd.ReadUInt32();
            rmsd.Ratio = SbFileToDevData.DataToDouble(brd.ReadUInt32());
            rmsd.Release = brd.ReadUInt32();
            rmsd.Threshold = SbFileToDevData.DataToDouble(brd.ReadUInt32());
            rmsd.Valid = brd.ReadUInt32() > 0;
            return rmsd;
        }

        private Delay ReadDelay(BinaryReader brd)
        {
            Delay delay = new Delay();
            // Only the raw 32-bit delay is stored in the file; Time is worked out from it by
            // CommandParamHelper.GetDelayTime.
            delay.Value = brd.ReadInt32();
            delay.Time = CommandParamHelper.GetDelayTime(delay.Value);
            return delay;

        }

        private Name64Bit ReadName64Bit(BinaryReader brd)
        {
            Name64Bit name = new Name64Bit();
            List<string> charList = new List<string>();

            // The name is 64 characters read through the reader's text encoding (UTF-8 by
            // default), so it can use more than 64 bytes. Trailing '\0' characters remain part of
            // Name.
            for (int i = 0; i < 64; i++)
            {
                char c = brd.ReadChar();
                charList.Add(c.ToString());
            }
            name.Name = string.Join("", charList);
            return name;

        }

        private SpkPresetFIRData ReadFIRData(BinaryReader brd)
        {
            SpkPresetFIRData firData = new SpkPresetFIRData();
            // The FIR header is read as one 76-byte block, and the fields are then taken from
            // fixed offsets in it.
            byte[] firParamBytes = new byte[76];
            for (int i = 0; i < firParamBytes.Length; i++)
            {
                firParamBytes[i] = brd.ReadByte();
            }
            firData.firType = firParamBytes[0];
            firData.firPhase = firParamBytes[1];
            firData.firSharp = firParamBytes[2];
            firData.firMultiply = firParamBytes[3];
            firData.firMulDelay = firParamBytes[4];
            firData.firMulPhase = firParamBytes[5];
            firData.HpFreq = firParamBytes[6];
            // LpFreq is two bytes at offsets 7 and 8, read in the machine's byte order (low byte
            // first on little-endian machines), so bytes 0x10 and 0x27 give 10000.
            firData.LpFreq = (int)(BitConverter.ToUInt16(firParamBytes, 7));
            firData.LpType = firParamBytes[9];
            var fLen = BitConverter.ToUInt16(firParamBytes, 10);
            // A stored length of 0 stands for 4096 taps.
            firData.firLen = fLen == 0 ? 4096 : fLen;
            for (int i = 0; i < 32; i++)
            {
                // The coefficients start at offset 12, with 4 bytes per float.
                firData.data[i] = BitConverter.ToSingle(firParamBytes, 12 + i * 4);
            }
            firData.checkSumValid = firParamBytes[44];
            firData.reseved = BitConverter.ToInt32(firParamBytes, 140);

            return firData;
        }

        #endregion
        /// <summary>
        /// /将数据进行打包
        /// </summary>
        /// <param name="state"></param>
        /// <param name="channelName"></param>
        /// <param name="param"></param>
        /// <returns></returns>
        private SpkPresetResult ExportChannelData(SpeakerPreset_ChannelState state, string channelName, SpkPresetParam param, int presetChannelNo)
        {
            // Bypass is switched on for the channel before any parameter is sent.
            _AMPOperate.SpeakerSetting.SpeakerDynamics.BypassSwitch(DevOperate.BypassSwitch.On, channelName);

            // Each UpdateAndSend sends only when its first argument is true. Mute goes out while
            // the device output is not muted, and volume only when isMixMax is set.
            UpdateAndSend(!_AMPOperate.device.outputMute, param.Gain.Mute, _AMPOperate.SpeakerSetting.SpeakerFunctions.Mute, param.Gain.Mute);
            UpdateAndSend(_AMPOperate.device.isMixMax, param.Gain.Value, _AMPOperate.SpeakerSetting.SpeakerFunctions.Volume, param.Gain.Value);

            // hlpf
            UpdateAndSend(state.hlpfHPFNow, param.Hlpf.HpFreq, _AMPOperate.SpeakerSetting.SpeakerHlpfRelease.HP, param.Hlpf.HpFreq);
            UpdateAndSend(state.hlpfLPFNow, param.Hlpf.LpFreq, _AMPOperate.SpeakerSetting.SpeakerHlpfRelease.LP, param.Hlpf.LpFreq);

            bool peqEqual = true;
            // How many PEQ bands are compared and sent depends on the device: all 14 with
            // isPEQMax, 8 for gxd804p2 and gxd804x, and 10 otherwise. Bands beyond that count
            // never affect the result.
            if (_AMPOperate.device.isPEQMax)
            {
                peqEqual = state.peqsNow.SequenceEqual(param.Peqs);
                UpdateAndSend<IEnumerable<Peq>>(
                    !peqEqual,
                    param.Peqs,
                    state.peqsNow,
                    param.Peqs
                );
            }
            else if (_AMPOperate.device.deviceType == DeviceTypes.gxd804p2 || _AMPOperate.device.deviceType == DeviceTypes.gxd804x)
            {
                peqEqual = state.peqsNow.Take(8).SequenceEqual(param.Peqs.Take(8));
                UpdateAndSend(
                    !peqEqual,
                    param.Peqs.Take(8),
                    state.peqsNow.Take(8),
                    param.Peqs.Take(8)
                );
            }
            else
            {
                peqEqual = state.peqsNow.Take(10).SequenceEqual(param.Peqs.Take(10));
                UpdateAndSend(
                    !peqEqual,
                    param.Peqs.Take(10),
                    state.peqsNow.Take(10),
                    param.Peqs.Take(10)
                );
            }

            // The DRC blocks are sent only when they differ from the channel's current state, as
            // decided by their Equals.
            bool rmsDrcEqual = state.rmsDrcNow.Equals(param.RmsDrc);
            UpdateAndSend(
                !rmsDrcEqual,
                param.RmsDrc,
                state.rmsDrcNow,
                param.RmsDrc
            );

            bool peakDrcEqual = state.peakDrcNow.Equals(param.PeakDrc);
            UpdateAndSend(
                !peakDrcEqual,
                param.PeakDrc,
                state.peakDrcNow,
                param.PeakDrc
            );


            bool isFirEqual = false;
            // Without a multi-FIR track list there is a single FIR, which is sent when it differs.
            if (_AMPOperate.device.multiFirTrack == null)
            {
                isFirEqual = state.firDataNow.Equals(param.FIRData);
                UpdateAndSend(
                    !isFirEqual,
                    param.FIRData,
                    state.firDataNow,
                    param.FIRData
                );
            }
            else
            {
                // Each FIR track bound to this channel is handled in turn. When deviceParam is
                // set, the enable flag comes from its "isEnable" entry and the FIR parameters are
                // set whether or not they are equal. Otherwise the FIR is disabled and the data is
                // sent only if it differs.
                var firchan = _AMPOperate.device.multiFirTrack.Where(p => p.channelName.Equals(channelName));
                if (firchan.Count() > 0)
                {
                    foreach (var tchan in firchan)
                    {
                        isFirEqual = state.firDataNow.Equals(param.FIRData);
                        if (deviceParam != null)
                        {
                            _AMPOperate.SpkFir_SetFirEnable((bool)deviceParam["isEnable"], channelName, tchan.firIndex);
                            _AMPOperate.SpkFir_SetFirParam(param.FIRData, channelName, tchan.firIndex);
                        }
                        else
                        {
                            _AMPOperate.SpkFir_SetFirEnable(false, channelName, tchan.firIndex);
                            UpdateAndSend(
                                !isFirEqual,
                                param.FIRData,
                                state.firDataNow,
                                param.FIRData
                            );
                        }

                    }
                }
            }

            // Delay
            UpdateAndSend(
                !(state.delayNow.Equals(param.Delay.Value)),
                param.Delay.Value,
                state.delayNow,
                param.Delay.Value
            );

            // Name64Bit
            UpdateAndSend(
                true,
                param.Name64Bit.Name,
                _AMPOperate.SpeakerSetting.SpeakerPreset.Name64Bit,
                param.Name64Bit.Name
            );

            // isEqual covers only PEQ, RMS DRC and peak DRC; gain, filters, FIR, delay and name do
            // not take part.
            return new SpkPresetResult { isEqual = peqEqual && rmsDrcEqual && peakDrcEqual };
        }
        private void UpdateAndSend<T>(bool condition, T source, T target, object message)
        {
            // When the condition is false, nothing is sent and there is no pause.
            if (condition)
            {
                target = source;
                this.mtxSendMsg(message);
                // Every send blocks the calling thread for 10 ms, which spaces the messages to the
                // device. An export with 12 sends therefore takes at least 120 ms.
                Task.Delay(10).Wait();
            }
        }
    }
}
