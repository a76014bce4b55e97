using DevOperate;

namespace Mconsole.Modules.ViewModels
{
    /// <summary>
    /// View model for speaker gain, channel names and preset names of its channel.
    /// </summary>
    public class SpeakerProcessViewModel : ProcessViewModelBase
    {
        private ProGain _models;

        private ProChanel_Name_Set _name;

        private ProSPEAKER_PRESET_NAME _presetName;
        private bool _SpeakerLock;

        public ProGain Models
        {
            get { return _models; }
            set { _models = value; }
        }

        public ProChanel_Name_Set Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public ProSPEAKER_PRESET_NAME PresetName { get => _presetName; set => _presetName = value; }

        public bool SpeakerLock { get => _SpeakerLock; set => _SpeakerLock = value; }

        public override void CreateData()
        {
            base.CreateData();
            // The device's gain, name and speaker preset name of this channel (null while the
            // device has none).
            this.Name = ChannelBlock(CurMess?.Get_ChannelNames_For_Type(ChannelType));
            this.Models = ChannelBlock(CurMess?.Get_Gain_For_Type(ChannelType));
            this.PresetName = ChannelBlock(CurMess?.SPEAKER_PRESET_NAME_List);

        }

        #region-3330需求-父子关系的LOCK---刷新锁图标

        /// <summary>
        /// 刷新锁图标
        /// </summary>
        public override void PresetLockParam_LockObjectChanged()
        {
            // The base handler refreshes the tile's Lock.
            base.PresetLockParam_LockObjectChanged();
        }

        /// <summary>
        /// 刷新锁图标
        /// </summary>
        public override void Speaker_Preset_Lock_Flag_LockFlagChanged(string channel)
        {
            base.Speaker_Preset_Lock_Flag_LockFlagChanged(channel);
        }

        #endregion
    }
}
