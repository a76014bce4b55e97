/*
 * Holds the settings behind an AEC function panel: the channel name set, the AEC channel selection
 * and the mixer. Each setter stores the new value and then raises RaisePropertyChanged with the
 * property's own name. It does this on every assignment, even when the value is the same.
 */
using DevOperate;

namespace Mconsole.Modules.Models.FunctionModule
{
    public class AECModel : FunctionModelBase
    {
        #region 变量、属性

        private ProChanel_Name_Set _chanel_Name;
        /// <summary>
        /// 通道名称设置
        /// </summary>
        public ProChanel_Name_Set Chanel_Name
        {
            get => _chanel_Name;
            set { _chanel_Name = value; RaisePropertyChanged(nameof(Chanel_Name)); }
        }

        private ProAEC_Channel_Set _aec_Channel_Set;
        /// <summary>
        /// AEC通道选择
        /// </summary>
        public ProAEC_Channel_Set AEC_Channel_Set
        {
            get => _aec_Channel_Set;
            set { _aec_Channel_Set = value; RaisePropertyChanged(nameof(AEC_Channel_Set)); }
        }

        private ProMixer _mixer;
        /// <summary>
        /// AEC模式选择
        /// </summary>
        public ProMixer Mixer
        {
            get => _mixer;
            set { _mixer = value; RaisePropertyChanged(nameof(Mixer)); }
        }
        #endregion

        /// <summary>
        /// All three properties keep their default values until something assigns them.
        /// </summary>
        public AECModel()
        {
            ;
        }


    }
}
