using DevOperate;
using Mconsole.Commom;
using Mconsole.Commom.EventBus;
using Mconsole.Commom.Log;
using Mconsole.Modules.Models.FunctionModule;
using Mconsole.Modules.ViewModels.Wins.Group.Crl;
using Newtonsoft.Json;
using Prism.Commands;
using Prism.Common;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Timers;

namespace Mconsole.Modules.ViewModels
{
    /// <summary>
    /// Builds one SpeakerModel per speaker of the current device and writes their parameters into
    /// the active preset as a gain group.
    /// </summary>
    public class SpeakerViewModel : FunctionViewModelBase
    {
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
            if (base.curDevRel == null)
            {
                return;
            }
            //预设
            if (curPreset == null)
            {
                // With no preset chosen yet, the first entry of ControlParamPresetInfo is used;
                // this throws if that list is empty.
                curPreset = base.curDevRel.ControlParamPresetInfo[0];
            }
            //group
            if (SpeakerList?.FirstOrDefault() == null)
            {
                SpeakerList = new ObservableCollection<SpeakerModel>();
                var spkCount = curDevRel.spkCount;
                for (int i = 0; i < spkCount; i++)
                {
                    var model = new SpeakerModel(i);
                    SpeakerList.Add(model);
                }
                // The group command runs before the gain reset so that group 0 is selected before
                // the speaker values are pushed into the preset.
                GroupCommand.Execute(0);
                OutGainViewModel_Reset();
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

        }
        #endregion

        #region 链接通道参数设定
        public void linkParamSetting()
        {
        }
        #endregion

        #region 扬声器滑块变化

        /// <summary>
        /// Collects each speaker's ParamModel in index order and hands the whole list to the preset
        /// as one group value.
        /// </summary>
        private void OutGainViewModel_Reset()
        {
            if (curDevRel == null)
            {
                return;
            }
            List<ParamModel> paramList = new List<ParamModel>();
            // The loop bound is spkCount, not the list size, so SpeakerList must hold at least
            // spkCount entries or the indexer throws.
            for (int i = 0; i < curDevRel.spkCount; i++)
            {
                SpeakerModel curModel = SpeakerList[i];
                ParamModel param = curModel.ParamModel;
                paramList.Add(param);
            }

            // curPreset must already be set, which CreateData ensures before calling this.
            curPreset.SetGroupValue(paramList);
        }
        #endregion

        #region 通道滑块
        private void GroupClick(int index, string chan)
        {
        }
        #endregion
    }
}
