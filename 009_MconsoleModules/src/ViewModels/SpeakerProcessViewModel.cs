using DevOperate;
using Mconsole.Controls.Models;
using Mconsole.Modules.Models.TabModels;
using Prism.Regions;
using static AppHelper.Algorithm.SpeakerAlgorithm;

namespace Mconsole.Modules.ViewModels
{
    /// <summary>
    /// View model for speaker gain, channel names and preset names, wrapped in a ChannelFilter for
    /// the view.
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
            ProSource pro_source = null;
            pro_source = MCClient.MainWin.Source;
            // With no source, the three properties keep their earlier values, possibly null, and
            // ChannelFilter is built from those.
            if (pro_source != null)
            {
                this.Name = pro_source.CHANNEL_NAME_SET;
                this.Models = pro_source.GAIN;
                this.PresetName = pro_source.SPEAKER_PRESET_NAME;
            }
            UIData = new ChannelFilter(this.Models, this.Name, this.PresetName);

        }

        #region-3330需求-父子关系的LOCK---刷新锁图标

        /// <summary>
        /// 刷新锁图标
        /// </summary>
        public override void PresetLockParam_LockObjectChanged()
        {
            // The base handler runs first, and only then is the lock icon refreshed from the gain
            // model.
            base.PresetLockParam_LockObjectChanged();
            (UIData as ChannelFilter).Updata(this.Models);
        }

        /// <summary>
        /// 刷新锁图标
        /// </summary>
        public override void Speaker_Preset_Lock_Flag_LockFlagChanged(string channel)
        {
            // Same order as the preset lock change: base handling first, then the refresh from
            // Models.
            base.Speaker_Preset_Lock_Flag_LockFlagChanged(channel);
            (UIData as ChannelFilter).Updata(this.Models);
        }

        #endregion
    }
}
