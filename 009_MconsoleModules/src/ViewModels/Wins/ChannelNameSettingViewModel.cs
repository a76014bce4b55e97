/*
 * Lets the user view and rename the channels of a device's channel name map, filtered by channel
 * group. OnDialogOpened stores the map, which is grouped by a type byte and then keyed by channel
 * key, and lists group 255. Picking a group through SelectCommand rebuilds the rows from group 255
 * with SetChannelList, which also resets _target to the shown entries. On OK, OKClick turns the
 * edited rows back into settings in _target and records renamed keys. Select_Click then writes
 * them into the map's group for SelectValue and passes everything to
 * Channel_Name_Main.RestoreFromOrigin before closing with a success message.
 */
using DevOperate;
using Mconsole.Commom;
using Mconsole.Modules.Models.Win;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Services.Dialogs;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Mconsole.Modules.ViewModels.Wins
{
    public class ChannelNameSettingViewModel : WinViewModelBase
    {
        private string _lang_ChannelType;

        public ChannelNameSettingViewModel()
        {
            _lang_ChannelType = string.Format("({0})", LanValue.GetValueByKey("lang_ChannelType"));
            initSelectList();
        }

        #region 下拉
        private ObservableCollection<ChannelNameModel> _channelList;
        /// <summary>
        /// 类型list
        /// </summary>
        public ObservableCollection<ChannelNameModel> ChannelList
        {
            get { return _channelList; }
            set { SetProperty(ref _channelList, value); }
        }


        private ObservableCollection<ComboxItem> _cobList = new ObservableCollection<ComboxItem>();
        public ObservableCollection<ComboxItem> CobList
        {
            get { return _cobList; }
            set { SetProperty(ref _cobList, value); }
        }


        /// <summary>
        /// 按钮命令
        /// </summary>
        private DelegateCommand<object> _selectCommand;
        public DelegateCommand<object> SelectCommand
        {
            get
            {
                return _selectCommand;
            }
        }

        /// <summary>
        /// 255 is both the map key of the group that holds every channel and the Value of the "All"
        /// combo item. OnDialogOpened lists that group, and OK writes back into whatever group this
        /// holds.
        /// </summary>
        private byte _selectValue = 255;
        public byte SelectValue
        {
            get { return _selectValue; }
            set { SetProperty(ref _selectValue, value); }
        }

        #endregion        

        private void Select_Click(object value)
        {
            Execute(() =>
            {
                // OKClick passes SelectValue boxed as a byte, so this unboxing cast matches; a
                // value boxed as any other type would throw InvalidCastException.
                byte channelType = (byte)value;
                // Writes every edited entry back into the group for this type, adding keys that
                // are missing, before the map is kept and the renamed channels are sent.
                foreach (var channel in _target)
                {
                    _origin[channelType][channel.Key] = channel.Value;
                }
                // RestoreFromOrigin gets the updated map, the group written to, the
                // old-key-to-new-name map from OKClick and the device info kept from opening.
                Channel_Name_Main.RestoreFromOrigin(_origin, channelType, _renamed, _dp.GetValue<DevRelatedInfo>("devInfo"));
                DialogResult dr = new DialogResult(ButtonResult.OK);
                dr.Parameters.Add("MsgStr", MessageCommonClass.getInstance().GetMessage(DevMsg.Set_Success));
                RaiseRequestClose(dr);
            });
        }

        public override void OnDialogOpened(IDialogParameters parameters)
        {
            if (parameters == null)
                return;
            // Without "channel_name" the map stays null, and the select command then ignores every
            // pick.
            if (parameters.ContainsKey("channel_name"))
            {
                _origin = parameters.GetValue<Dictionary<byte, Dictionary<string, ProChanel_Name_Set>>>("channel_name");
                // SelectValue is still 255 at this point, so the first list shows the whole-map
                // group through the "All" branch; SetChannelList also refills _target with these
                // rows.
                ChannelList = SetChannelList(_origin[SelectValue], LanguageUtils.get("lang_All"), parameters.GetValue<DevRelatedInfo>("devInfo"));
                CobList = CreateComboxItemList(parameters.GetValue<DevMess>("devmess"));
                _dp = parameters;
                return;
            }
        }

        private Dictionary<string, ProChanel_Name_Set> GetSourceList(Enum_Channel_Type Channel_Type, Dictionary<string, ProChanel_Name_Set> list)
        {
            Dictionary<string, ProChanel_Name_Set> results = new Dictionary<string, ProChanel_Name_Set>();
            foreach (var item in list)
            {
                ProChanel_Name_Set mChanel_Name_Set = item.Value;
                if (mChanel_Name_Set.chanel_type == Channel_Type)
                {
                    results.Add(item.Key, mChanel_Name_Set);
                }
            }
            return results;
        }

        public override void OKClick(IDialogParameters dp)
        {
            // Each row becomes a new settings object keyed by its current Name, with the row's
            // columns cast back to the byte fields; for example, a row renamed from "In1" to "Vox"
            // is stored under "Vox".
            ChannelList.ToList().ForEach(m =>
            {
                _target[m.Name] = new ProChanel_Name_Set
                {
                    chanel_type = (Enum_Channel_Type)m.ChannelType,
                    channel_name = m.Name,
                    processing_channel = m.Processingchannel,
                    reserve_channel_name1 = m.Dante,
                    reserve_channel_name2 = m.AES67,
                    chanel_Idx = (byte)m.ChannelIdx,
                    NameMax = (byte)m.NameMax,
                    Mic_Type=(byte)m.MicType,
                    mic_sensitivity = (byte)m.MicSens,
                };
            });
            // The name is the one column edited: a renamed row (old key -> new name) changed its block.
            _renamed = ChannelList.Where(m => m.Channel != m.Name).ToDictionary(m => m.Channel, m => m.Name);
            // SelectValue goes in boxed as a byte, which is the type Select_Click unboxes.
            Select_Click(SelectValue);
        }

        private ObservableCollection<ComboxItem> CreateComboxItemList(DevMess mess)
        {
            // The labels also act as branch keys: SetChannelList compares its ChannelType text
            // with these same LanguageUtils strings. Values other than 255 are the enum cast to
            // byte, so they compare directly with a channel's type.
            return new ObservableCollection<ComboxItem>()
            {
                new ComboxItem() { ProName = LanguageUtils.get("lang_All"), Value = 255 },
                new ComboxItem() { ProName = LanguageUtils.get("lang_Mic_input"), Value = (byte)Enum_Channel_Type.Mic_Channel },
                new ComboxItem() { ProName = LanguageUtils.get("lang_AI_input"), Value = (byte)Enum_Channel_Type.AI },
                new ComboxItem() { ProName = LanguageUtils.get("lang_Phantom"), Value = (byte)Enum_Channel_Type.Microphone },
                new ComboxItem() { ProName = LanguageUtils.get("lang_Voice_file"), Value = (byte)Enum_Channel_Type.Player },
                new ComboxItem() { ProName = LanguageUtils.get("lang_Voice_source"), Value = (byte)Enum_Channel_Type.Line_In },
                new ComboxItem() { ProName = LanguageUtils.get("lang_Auto_mix"), Value = (byte)Enum_Channel_Type.Auto_Mixing },
            };
        }

        /// <summary>
        /// Parameters kept from opening; the select command and Select_Click read "devInfo" from
        /// them later.
        /// </summary>
        private IDialogParameters _dp;

        /// <summary>
        /// Picking a group in the list shows that group's channels of the whole map.
        /// </summary>
        private void initSelectList()
        {
            _selectCommand = new DelegateCommand<object>(value =>
            {
                // Convert.ToByte accepts any convertible command argument. An unknown value, or a
                // pick made before the map arrives, leaves the list unchanged.
                ComboxItem item = CobList.FirstOrDefault(c => c.Value == Convert.ToByte(value));
                if (item == null || _origin == null) return;
                // The picked item's label chooses the branch in SetChannelList. Replacing
                // ChannelList also rebuilds _target, so OK writes back only the rows now shown.
                ChannelList = SetChannelList(_origin[255], item.ProName, _dp.GetValue<DevRelatedInfo>("devInfo"));
            });
        }

        /// <summary>
        /// Channel settings grouped by a type byte, each group mapping a channel key to its
        /// settings; group 255 holds every channel and is the source of every list.
        /// </summary>
        private Dictionary<byte, Dictionary<string, ProChanel_Name_Set>> _origin;
        /// <summary>
        /// Keys and settings behind the rows now shown; SetChannelList rebuilds this and OKClick
        /// updates it from the edited rows.
        /// </summary>
        private Dictionary<string, ProChanel_Name_Set> _target;
        /// <summary>
        /// Maps the old key to the new name for each row whose name was edited; OKClick fills this.
        /// </summary>
        private Dictionary<string, string> _renamed;


        /// <summary>
        /// Builds the rows for one group, chosen by comparing ChannelType with the localized combo
        /// labels, and refills _target with the same settings objects. ProChanel_Name_Set is a
        /// class, so index changes made here also change the entries of _origin. Each row keeps the
        /// key in both Channel and Name, so an edited Name shows up as a rename.
        /// </summary>
        private ObservableCollection<ChannelNameModel> SetChannelList(Dictionary<string, ProChanel_Name_Set> list, string ChannelType, DevRelatedInfo devInfo)
        {
            _target = new Dictionary<string, ProChanel_Name_Set>();
            ObservableCollection<ChannelNameModel> results = new ObservableCollection<ChannelNameModel>();
            if (ChannelType == LanguageUtils.get("lang_All"))
            {
                foreach (var chanel in list)
                {
                    // For names of the 0x0E kind, the index is rebuilt from the name plus an
                    // offset that depends on channel type. Types 0x02, 0x09 and 0x0A add 48,
                    // VOIP_CUE adds 42, USB1_1 adds 46, USB2_1 adds 50 and all other types add 44;
                    // for example, name index 3 on a USB1_1 channel gives 49.
                    int f = DevAlgorithm.GetInputBgainTypeFromNameStr(chanel.Value.channel_name);
                    if (f == 0x0E)
                    {
                        int idx = DevAlgorithm.GetInputBgainTypeIdxFromNameStr(chanel.Value.channel_name);
                        var idxsInfo = new byte[] { 0x02, 0x09, 0x0A };
                        if (idxsInfo.Contains((byte)chanel.Value.chanel_type))
                        {
                            idx += 48;
                        }
                        else if (chanel.Value.chanel_type == Enum_Channel_Type.VOIP_CUE)
                        {
                            idx += 42;
                        }
                        else if (chanel.Value.chanel_type == Enum_Channel_Type.USB1_1)
                        {
                            idx += 46;
                        }
                        else if (chanel.Value.chanel_type == Enum_Channel_Type.USB2_1)
                        {
                            idx += 50;
                        }
                        else
                        {
                            idx += 44;
                        }
                        // The byte cast keeps only the low 8 bits, so a sum above 255 wraps
                        // around.
                        chanel.Value.chanel_Idx = (byte)idx;
                    }

                    var record = new ChannelNameModel
                    {
                        Channel = chanel.Key,
                        Name = (chanel.Key),
                        ChannelIdx = chanel.Value.chanel_Idx,
                        NameMax = chanel.Value.NameMax,
                        channelName = (chanel.Key),
                        ChannelType = (byte)chanel.Value.chanel_type,
                        Processingchannel = chanel.Value.processing_channel,
                        Dante = chanel.Value.reserve_channel_name1,
                        AES67 = chanel.Value.reserve_channel_name2,
                        MicType = chanel.Value.Mic_Type,
                        MicSens = chanel.Value.mic_sensitivity,
                    };
                    results.Add(record);
                    _target[chanel.Key] = chanel.Value;
                }
            }
            else if (ChannelType == LanguageUtils.get("lang_Mic_input"))
            {
                Enum_Channel_Type chanelType;
                foreach (var chanel in list)
                {
                    chanelType = chanel.Value.chanel_type;
                    // Only Mic_Channel entries are listed in this branch.
                    if (chanelType == Enum_Channel_Type.Mic_Channel)
                    {
                        int f = DevAlgorithm.GetInputBgainTypeFromNameStr(chanel.Value.channel_name);
                        if (f == 0x0E)
                        {
                            int idx = DevAlgorithm.GetInputBgainTypeIdxFromNameStr(chanel.Value.channel_name);
                            // Names of the 0x0E kind are kept according to the input count. With
                            // 64 or more inputs, indexes 0–47 stay; with 32 to 63, indexes 0–31
                            // stay; with 16 to 31, none stay; below 16, all stay. For example,
                            // with 32 inputs index 40 is skipped, while index 5 is stored as
                            // chanel_Idx 5 with no offset.
                            if (devInfo.InChannelNum >= 64)
                            {
                                if (idx >= 48)
                                    continue;
                            }
                            else if (devInfo.InChannelNum >= 32)
                            {
                                if (idx >= 32)
                                    continue;
                            }
                            else if (devInfo.InChannelNum >= 16)
                            {
                                continue;
                            }

                            chanel.Value.chanel_Idx = (byte)idx;
                        }
                        else
                        {
                            // Other Mic_Channel names of the 0x0F or 0x10 kind are left out.
                            int f1 = DevAlgorithm.GetInputBgainTypeFromNameStr(chanel.Value.channel_name);
                            if (f1 == 0x0F || f1 == 0x10)
                                continue;
                        }
                        var record = new ChannelNameModel
                        {
                            Channel = chanel.Key,
                            Name = chanel.Key,
                            ChannelIdx = chanel.Value.chanel_Idx,
                            channelName = (chanel.Key),
                            ChannelType = (byte)chanel.Value.chanel_type,
                            NameMax = chanel.Value.NameMax,
                            Processingchannel = chanel.Value.processing_channel,
                            Dante = chanel.Value.reserve_channel_name1,
                            AES67 = chanel.Value.reserve_channel_name2,
                            MicType = chanel.Value.Mic_Type,
                            MicSens = chanel.Value.mic_sensitivity,
                        };
                        results.Add(record);
                        _target[chanel.Key] = chanel.Value;
                    }
                }
            }
            else if (ChannelType == LanguageUtils.get("lang_AI_input"))
            {
                Enum_Channel_Type chanelType;
                foreach (var chanel in list)
                {
                    chanelType = chanel.Value.chanel_type;
                    // Mic_Channel and AI entries both list here. The display text prefixes the key
                    // with the combo label for the entry's type, as "label-key", or is the bare
                    // key when no combo item has that value.
                    if (chanelType == Enum_Channel_Type.Mic_Channel || chanelType == Enum_Channel_Type.AI)
                    {
                        ComboxItem itme = CobList.FirstOrDefault(c => c.Value == (byte)chanel.Value.chanel_type);
                        string result = "";
                        if (itme != null)
                            result = string.Format("{0}-{1}", itme.ProName, (chanel.Key));
                        else
                            result = string.Format("{0}", chanel.Key);

                        var record = new ChannelNameModel
                        {
                            Channel = chanel.Key,
                            Name = chanel.Key,
                            ChannelIdx = chanel.Value.chanel_Idx,
                            channelName = result,
                            ChannelType = (byte)chanel.Value.chanel_type,
                            NameMax = chanel.Value.NameMax,
                            Processingchannel = chanel.Value.processing_channel,
                            Dante = chanel.Value.reserve_channel_name1,
                            AES67 = chanel.Value.reserve_channel_name2,
                            MicType = chanel.Value.Mic_Type,
                            MicSens = chanel.Value.mic_sensitivity,
                        };
                        results.Add(record);
                        _target[chanel.Key] = chanel.Value;
                    }
                }
            }
            else
            {
                // Any other label maps back to its combo value, and GetEnum_Chanel_Type turns that
                // value into the set of channel types the group covers; a label not found in
                // CobList makes First throw.
                byte type = CobList.First(c => c.ProName == ChannelType).Value;

                var chanelTypes = Channel_Name_Main.GetEnum_Chanel_Type(type);
                foreach (var chanel in list)
                {
                    if (chanelTypes.Contains(chanel.Value.chanel_type))
                    {
                        var record = new ChannelNameModel
                        {
                            Channel = chanel.Key,
                            Name = chanel.Key,
                            ChannelIdx = chanel.Value.chanel_Idx,
                            NameMax = chanel.Value.NameMax,
                            channelName = chanel.Key,
                            ChannelType = (byte)chanel.Value.chanel_type,
                            Processingchannel = chanel.Value.processing_channel,
                            Dante = chanel.Value.reserve_channel_name1,
                            AES67 = chanel.Value.reserve_channel_name2,
                            MicType = chanel.Value.Mic_Type,
                            MicSens = chanel.Value.mic_sensitivity,
                        };
                        results.Add(record);
                        _target[chanel.Key] = chanel.Value;
                    }
                }
            }
            return results;
        }
    }
}
