using DevOperate;
using Mconsole.Modules.Models.FunctionModule;
using Mconsole.Services;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calvonia.Modules.Commons
{
    /// <summary>
    /// The feedback (AFC) channels of the selected device for the AFC panel: one model per channel
    /// of its feedback blocks, and the sends of the channel the panel has selected.
    /// </summary>
    public class AFCDataManager
    {
        private readonly Func<AFCModel> selected;

        public AFCDataManager(Func<AFCModel> selected)
        {
            this.selected = selected;
        }

        public event Action<string, AFCModel> ModelChangeEvent;
        public event Action<AFCModel> SelectChangeEvent;

        private AFCModel Selected => selected();

        /// <summary>The device's feedback channels, each under its channel key.</summary>
        public List<AFCModel> Load()
        {
            DevMess mess = CSysMess.CurMess;
            return (mess?.FeedBackList ?? new()).Select(item => new AFCModel
            {
                Channal = item.Key,
                Bindingkey = item.Key,
                FeedBack = item.Value,
                FeedBackLevel = mess.FeedBackLevelList?.GetValueOrDefault(item.Key),
                Chanel_Name = mess.In_ChannelNames?.GetValueOrDefault(item.Key),
            }).ToList();
        }

        /// <summary>Reads every channel again from the device and selects the first (or the one selected before).</summary>
        public void Sync()
        {
            List<AFCModel> models = Load();
            foreach (AFCModel model in models)
                ModelChangeEvent?.Invoke(model.Bindingkey, model);
            Select(models.FirstOrDefault(m => m.Bindingkey == Selected?.Bindingkey) ?? models.FirstOrDefault());
        }

        public void Select(AFCModel model)
        {
            SelectChangeEvent?.Invoke(model);
        }

        /// <summary>Switches the selected channel's feedback detection on or off and sends it.</summary>
        public void Test()
        {
            FeedBack feedBack = Selected?.FeedBack?.FeedBack;
            if (feedBack == null) return;
            feedBack.On_Off = feedBack.On_Off == 1 ? 0u : 1u;
            feedBack.StatusChangedInvoke();
            DevOperateRelevantMethod.Instance?.SendBlock(CSysMess.CurDevRel, Selected.FeedBack, CFunIndex.FUN_FEEDBACK_SET);
        }

        /// <summary>Sets the selected channel's feedback level and sends it.</summary>
        public void SetLevel(uint level)
        {
            FeedBackLevel feedBackLevel = Selected?.FeedBackLevel?.FeedBackLevel;
            if (feedBackLevel == null) return;
            feedBackLevel.Level = level;
            Selected.IsLevel1Selected = level == 1;
            Selected.IsLevel2Selected = level == 2;
            DevOperateRelevantMethod.Instance?.SendBlock(CSysMess.CurDevRel, Selected.FeedBackLevel, CFunIndex.FUN_FEEDBACK_LEVEL_SET);
        }
    }
}
