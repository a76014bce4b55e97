using DevOperate;
using Mconsole.Modules.Models.FunctionModule;
using Mconsole.Services;
using Prism.Commands;
using Prism.Ioc;
using Prism.Services.Dialogs;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Timers;
using System.Windows.Media;

namespace Mconsole.Modules.ViewModels
{
    /// <summary>
    /// Builds one SpeakerModel per speaker of the current device; a speaker's gain set on the panel
    /// is sent to the device.
    /// </summary>
    public class SpeakerViewModel : FunctionViewModelBase
    {
        /// <summary>The panel of the given key ("Speaker" + channel key); the title brush colours the view only.</summary>
        public SpeakerViewModel(string key, Brush titlebrush) : this(key) { }

        public SpeakerViewModel(string key)
        {
            Key = key;
            ChannelType = Enum_Channel_Type.Spk;
            FunctionCommand = new DelegateCommand<object>(FunctionClick);
            CreateData();
        }

        #region 扬声器列表
        public ObservableCollection<SpeakerModel> SpeakerList { get; set; }
        #endregion

        #region 滑块修改降噪开关
        public DelegateCommand<object> FunctionCommand { get; }

        #endregion

        #region 打开预设管理
        public DelegateCommand OpenSpkPreset { get; }
        #endregion

        #region 创建数据
        public override void CreateData()
        {
            if (CurMess?.Gain_Spk_List == null)
            {
                return;
            }
            //group
            if (SpeakerList?.FirstOrDefault() == null)
            {
                // One speaker per entry of the device's speaker gain table, named by its channel name block.
                SpeakerList = new ObservableCollection<SpeakerModel>(CurMess.Gain_Spk_List.Select(item => new SpeakerModel
                {
                    Channal = item.Key,
                    GainValue = item.Value,
                    Chanel_Name = CurMess.Spk_ChannelNames?.GetValueOrDefault(item.Key),
                    GroupClickAction = GroupClick,
                }));
            }
        }
        #endregion

        #region 预设锁定
        public void Speaker_Preset_Lock_Flag_LockFlagChanged(string channel)
        {
        }
        #endregion

        #region 滑块修改值


        // 滑块改变保存值到预设

        private void SliderChangeMethod(string channel)
        {
            SpeakerModel model = SpeakerList?.FirstOrDefault(item => item.Channal == channel);
            if (model?.GainValue == null) return;
            DevOperateRelevantMethod.Instance?.SendGain(CurDevRel, model.GainValue);
        }
        #endregion

        #region 抬起时保存值到数据库并设置值
        private void SliderTiemMethod(object sender, ElapsedEventArgs e)
        {
        }
        #endregion

        #region 降噪开关
        private void FunctionClick(object sender)
        {
            // The slider's command: its parameter is the speaker whose gain was set.
            SliderChangeMethod((sender as SpeakerModel)?.Channal);
        }
        #endregion

        #region 打开扬声器预设管理窗体
        public DelegateCommand LinkCommand { get => new DelegateCommand(ExecuteOpenSpkPreset); }

        private bool _linkVisible;
        public bool LinkVisible
        {
            get { return _linkVisible; }
            set { SetProperty(ref _linkVisible, value); }
        }

        private void ExecuteOpenSpkPreset()
        {
            ContainerLocator.Current.Resolve<IDialogService>().ShowDialog(nameof(Views.SpeakerPresetView), new DialogParameters(), r => { });
        }
        #endregion

        #region 链接通道参数设定
        public void linkParamSetting()
        {
        }
        #endregion

        #region 扬声器滑块变化

        /// <summary>
        /// Sends every speaker's gain, in list order.
        /// </summary>
        private void OutGainViewModel_Reset()
        {
            if (SpeakerList == null)
            {
                return;
            }
            foreach (SpeakerModel curModel in SpeakerList)
            {
                SliderChangeMethod(curModel.Channal);
            }
        }
        #endregion

        #region 通道滑块
        private void GroupClick(int index, string chan)
        {
        }
        #endregion
    }
}
