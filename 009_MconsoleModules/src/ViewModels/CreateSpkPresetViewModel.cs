/*
 * Collects a speaker preset's name, password and ticked speaker channels and hands them back as
 * the dialog's result. OnDialogOpened reads the opening parameters and chooses between adding and
 * editing. The save command then checks the input in a fixed order and puts the first problem into
 * Message. Only when every check passes does it close the dialog with an OK result whose
 * parameters carry the preset.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using DevOperate;
using Mconsole.Modules.Models.FunctionModule.FunctionChildModule;
using Mconsole.Commom.Interface;
using Mconsole.Modules.Models.FunctionModule.FunctionChildModule.SpeakerPreset;
using Mconsole.Modules.Models.Win;
using Prism.Commands;
using Prism.Services.Dialogs;


namespace Mconsole.Modules.ViewModels
{
    public partial class CreateSpkPresetViewModel : WinViewModelBase
    {
        private DelegateCommand _saveSpkPreset;
        /// <summary>
        /// The command is built on first read and reused afterwards, so every binding gets the same
        /// instance.
        /// </summary>
        public DelegateCommand SaveSpkPreset => _saveSpkPreset ?? (_saveSpkPreset = new DelegateCommand(ExecuteSaveSpkPreset));

        private ObservableCollection<SpeakerPreset_ChannelState> _selectedItems;

        public ObservableCollection<SpeakerPreset_ChannelState> SelectedItems { get => _selectedItems; set => SetProperty(ref _selectedItems, value); }

        /// <summary>
        /// This is replaced only when the opening parameters carry a non-null value, so otherwise
        /// the earlier layout stays.
        /// </summary>
        public SpeakerModuleVisible ModuleVisible
        {
            get => _moduleVisible;
            set => SetProperty(ref _moduleVisible, value);
        }

        private uint _AllValue { get; set; }
        private SpeakerModuleVisible _moduleVisible;

        private string _presetName;
        public string PresetName
        {
            get => _presetName;
            set
            {
                SetProperty(ref _presetName, value);
            }
        }

        private string _passWord;
        public string PassWord
        {
            get => _passWord;
            set
            {
                SetProperty(ref _passWord, value);
            }
        }

        private string _confirmPassWord;
        public string ConfirmPassWord
        {
            get => _confirmPassWord;
            set
            {
                SetProperty(ref _confirmPassWord, value);
            }
        }

        public int newId { get; set; }
        public string mode { get; set; }
        private string _path { get; set; }
        public DirectoryItem Editsp { get; set; }

        private bool _isSaveToDev;
        public bool IsSaveToDev
        {
            get => _isSaveToDev;
            set
            {
                SetProperty(ref _isSaveToDev, value);
            }
        }

        private string _tips;
        public string Tips
        {
            get => _tips;
            set
            {
                SetProperty(ref _tips, value);
            }
        }

        private bool _isEdit;
        public bool Edit
        {
            get => _isEdit;
            set
            {
                SetProperty(ref _isEdit, value);
            }
        }

        private bool _chantTypeVisible;
        public bool ChantTypeVisible
        {
            get => _chantTypeVisible;
            set
            {
                SetProperty(ref _chantTypeVisible, value);
            }
        }

        private SpeakerPresetModel _SpeakerPreset;
        private SpeakPresetFile speakPresetFile;
        private List<SpeakPresetChannel> speakPresetChannels;
        private List<SpeakPreset> speakPresets;
        private IAMPOperate _AMPOperate;

        public override void OnDialogOpened(Prism.Services.Dialogs.IDialogParameters parameters)
        {
            newId = parameters.GetValue<int>("ID");
            var data = parameters.GetValue<DirectoryItem>("Editsp");
            mode = parameters.GetValue<string>("Mode");
            // The speaker channels to tick, as the speaker preset dialog lists them.
            SelectedItems = parameters.GetValue<ObservableCollection<SpeakerPreset_ChannelState>>("SelectedItems");
            var moduleVisible = parameters.GetValue<SpeakerModuleVisible>("Visible");
            var chantTypeVisible = parameters.GetValue<bool>("ChantTypeVisible");
            ChantTypeVisible = chantTypeVisible;
            if (moduleVisible != null)
            {
                ModuleVisible = moduleVisible;
            }

            // Only the exact strings "Edit" and "Add" are handled, and any other mode leaves Edit
            // and PresetName as they were. In edit mode without an "Editsp" item nothing changes
            // either.
            if (mode == "Edit")
            {
                if (data != null)
                {
                    // The preset file's row: its name, to be saved again.
                    Editsp = data;
                    PresetName = data.PresetName;
                    Edit = true;
                }
            }
            else
            if (mode == "Add")
            {
                Edit = false;
            }
        }

        /// <summary>
        /// Sets or clears one bit of value and returns the new number. It builds a 32-character
        /// binary string and reverses it so that index 0 is the least significant bit. Example:
        /// value 5 (101), bitPosition 1 and isChecked true give 111, which is 7. A position outside
        /// 0 to 31 leaves every bit as it was, so value comes back unchanged.
        /// </summary>
        private uint UpdateCheckStates(int bitPosition, bool isChecked, uint value)
        {
            // 将值转换为二进制字符串
            string binaryString = Convert.ToString(value, 2).PadLeft(32, '0');

            // 反转二进制字符串以匹配从右到左的位位置
            char[] bits = binaryString.Reverse().ToArray();

            // 更新指定位的值
            if (bitPosition >= 0 && bitPosition < bits.Length)
            {
                bits[bitPosition] = isChecked ? '1' : '0';
            }

            // 反转字符数组并转换为字符串
            string updatedBinaryString = new string(bits.Reverse().ToArray());

            // 将二进制字符串转换为 uint
            return Convert.ToUInt32(updatedBinaryString, 2);
        }

        /// <summary>Closes the dialog with the saved preset.</summary>
        private void OnSave(IDialogResult result)
        {
            RaiseRequestClose(result);
        }

        /// <summary>
        /// The checks stop at the first failure, and each failure leaves the dialog open with the
        /// reason in Message. They run in this order: no ticked channel, an empty or whitespace
        /// name, a name over 20 characters, then passwords that differ. A 20-character name passes
        /// and a 21-character one fails. Two null passwords count as equal, so leaving both boxes
        /// empty saves a preset without a password.
        /// </summary>
        private void ExecuteSaveSpkPreset()
        {
            var isSpkExport = SelectedItems.Where(x => x.Checked == true).Count() == 0 ? 0 : 1;
            if (isSpkExport == 0)
            {
                Message = "There are no speaker Settings to save";
                return;
            }
            var isEmpty = string.IsNullOrWhiteSpace(PresetName);
            if (isEmpty) { Message = "Preset name can't be empty"; return; }
            if (!isEmpty)
            {
                // 假设 PresetName 不为空且长度大于20
                if (PresetName.Length > 20)
                {
                    Message = "Preset Name should not exceed 20 characters.";
                    return;
                }

                //// 判断两次密码是否相同
                if (PassWord != ConfirmPassWord)
                {
                    // Tips is set so the password field can show the mismatch, and it is cleared
                    // below once the two entries agree.
                    Tips = "2.Password inconsistency!";
                    Message = Tips;
                    return;
                }
                else
                {
                    Tips = null;
                }
                var result = new DialogResult(ButtonResult.OK);
                result.Parameters.Add("isSave", true);
                // The preset: its name, password and the ticked speakers, for the speaker preset
                // dialog to write as its file.
                result.Parameters.Add("PresetName", PresetName);
                result.Parameters.Add("PassWord", PassWord);
                // ToList fixes which rows are ticked at the moment of saving, so ticking or
                // unticking later does not change the returned list.
                result.Parameters.Add("Channels", SelectedItems.Where(x => x.Checked == true).ToList());
                OnSave(result);
            }
        }

    }
}
