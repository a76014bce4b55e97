/*
 * Backs the feedback (AFC) panel. It delegates loading, selection, level setting and syncing to an
 * AFCDataManager, which reads the current selection through a callback. The manager's events
 * replace list entries and set SelectModel. Feedback and reset events for the selected mix path
 * call RefreshView, and a device channel pick asks the manager to sync.
 */
using Calvonia.Modules.Commons;
using Mconsole.Modules.Models.FunctionModule;
using Mconsole.Modules.ViewModels;
using Prism.Commands;
using System.Collections.ObjectModel;
using System.Linq;

namespace Calvonia.Modules.ViewModels
{
    public class AFCViewModel : FunctionViewModelBase
    {
        #region Property
        public ObservableCollection<AFCModel> AFCList { get; set; } = new ObservableCollection<AFCModel>();
        public AFCModel SelectModel { get; set; } = new AFCModel();

        /// <summary>The device's feedback channels and the sends of the selected one.</summary>
        private readonly AFCDataManager dm;
        #endregion

        /// <summary>The panel lists the feedback channels of the device selected when it opens.</summary>
        public AFCViewModel()
        {
            // The lambda reads SelectModel at each call, so the manager always sees the current
            // selection. dm must exist before CreateData, which subscribes to its events.
            dm = new AFCDataManager(() => SelectModel);
            CreateData();
            // CreateData has already attached the handlers, so events raised while loading or
            // selecting are handled.
            foreach (AFCModel model in dm.Load())
                AFCList.Add(model);
            // An empty device list leaves the default SelectModel in place.
            if (AFCList.Count > 0) dm.Select(AFCList[0]);
        }

        #region Method
        public override void CreateData()
        {
            dm.ModelChangeEvent += ModelChangeEvent;
            dm.SelectChangeEvent += SelectChangeEvent;
            _AFC.FeedBackLevelChangedEvent += FeedBackLevel_ChangedEvent;
            _AFC.FeedBackChangedEvent += FeedBack_ChangedEvent;
            Dp.Set_ResetPathChangedEvent += ResetBtn;
            OnOffCommand = new DelegateCommand(ExecuteOnOffCommand);
            Level1Command = new DelegateCommand(ExecuteLevel1Command);
            Level2Command = new DelegateCommand(ExecuteLevel2Command);
        }
        private void FeedBackLevel_ChangedEvent(string channel)
        {
            if (channel == Dp.Mix_PathSelected)
            {
                RefreshView();
            }
        }
        private void FeedBack_ChangedEvent(string channel)
        {
            if (channel == Dp.Mix_PathSelected)
            {
                RefreshView();
            }
        }

        private void ResetBtn(string channel)
        {
            if (channel == Dp.Mix_PathSelected)
            {
                RefreshView();
            }
        }

        private void ModelChangeEvent(string key, AFCModel data)
        {
            var Model = AFCList.FirstOrDefault(p => p.Bindingkey == key);
            if (Model != null)
            {
                // Only the first entry with the matching Bindingkey is replaced, keeping its
                // position. An unknown key changes nothing.
                AFCList[AFCList.IndexOf(Model)] = data;
            }
        }
        private void SelectChangeEvent(AFCModel data)
        {
            // Plain assignment: no change notification is raised here.
            SelectModel = data;
        }
        public DelegateCommand OnOffCommand { get; private set; }
        private void ExecuteOnOffCommand()
        {

            this.dm.Test();
        }
        public DelegateCommand Level1Command { get; private set; }
        private void ExecuteLevel1Command()
        {
            dm.SetLevel(1);
        }
        public DelegateCommand Level2Command { get; private set; }
        private void ExecuteLevel2Command()
        {
            dm.SetLevel(2);
        }
        /// <summary>
        /// The picked channel is not passed on; the manager syncs on every device channel pick.
        /// </summary>
        protected override void DevSelectChannelEvent(string channel)
        {
            dm.Sync();
        }
        #endregion


    }
}
