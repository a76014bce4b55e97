/*
 * Dialog that lists 28 preset slots and lets the user pick one. On open it reads the slot bytes
 * ("Id") and the operation type ("OperateType"), and marks occupied slots as selected. A click or
 * double-click keeps one slot selected. OK in "Saving" mode requires a selected slot, and an
 * occupied one first raises an overwrite question that blocks closing until it is answered. Before
 * closing, AllCommand applies AllSelected to the unselected slots.
 */
using HandyControl.Controls;
using Mconsole.Services;
using Mconsole.Modules.Models.Win;
using Prism.Commands;
using Prism.Services.Dialogs;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace Mconsole.Modules.ViewModels.FunctionModule.FunctionChildModule.SpeakerPreset
{
    public class PresetSelectViewModel : WinViewModelBase
    {
        private ObservableCollection<PresetItemModel> _presetList;

        public ObservableCollection<PresetItemModel> PresetList
        {
            get { return _presetList; }
            set { this.SetProperty(ref _presetList, value); }
        }
        private PresetItemModel _selectItem;

        public PresetItemModel SelectItem
        {
            get { return _selectItem; }
            set { this.SetProperty(ref _selectItem, value); }
        }


        private bool _AllSelected;

        public bool AllSelected
        {
            get { return _AllSelected; }
            set { this.SetProperty(ref _AllSelected, value); }
        }

        private DelegateCommand _AllCommand;

        public DelegateCommand AllCommand
        {
            get { return _AllCommand ?? (_AllCommand = new DelegateCommand(ExecuteAllCommand)); }
        }

        private DelegateCommand<PresetItemModel> _selectedCommand;

        public DelegateCommand<PresetItemModel> SelectedCommand
        {
            get { return _selectedCommand ?? (_selectedCommand = new DelegateCommand<PresetItemModel>(SelectAction)); }
        }

        private DelegateCommand<PresetItemModel> _mouseDoubleSelectedCommand;

        public DelegateCommand<PresetItemModel> MouseDoubleSelectedCommand
        {
            get { return _mouseDoubleSelectedCommand ?? (_mouseDoubleSelectedCommand = new DelegateCommand<PresetItemModel>(MouseDoubleSelectAction)); }
        }

        private string _operateType;

        /// <summary>The opener's slot bytes, kept for OK: a click moves Select, not what a slot holds.</summary>
        private byte[] _idControl;

        /// <summary>Slot number index (1 to 28) holds a preset: its byte in the opener's slot bytes is not 0.</summary>
        private bool HoldsPreset(int index) => _idControl != null && index <= _idControl.Length && _idControl[index - 1] != 0;

        public override void OnDialogOpened(IDialogParameters parameters)
        {
            base.OnDialogOpened(parameters);
            // The opener's slot bytes: a slot whose byte is not 0 holds a preset.
            parameters.TryGetValue("Id", out byte[] idControl);
            _idControl = idControl;
            // The list is assigned empty and then filled on a worker thread, so this method
            // returns before the slots exist.
            Task.Run(() =>
            {
                PresetList = new ObservableCollection<PresetItemModel>();
                // Indexes run from 1 to 28, named "Preset1" to "Preset28". Slot 3, for example, is
                // marked when byte [2] is not 0.
                for (int i = 0; i < 28; i++)
                {
                    int index = i + 1;
                    PresetList.Add(new PresetItemModel()
                    {
                        Index = index,
                        ProjectName = "Preset" + index,
                        Select = HoldsPreset(index),
                    });
                }
            });

            // Only the value "Saving" changes what OK does; any other value or none closes
            // directly.
            if (parameters.TryGetValue("OperateType", out string operateType))
            {
                _operateType = operateType;
            }

            // AllSelected is reset only when slot bytes were passed; otherwise it keeps its prior
            // value.
            if (idControl != null)
            {
                AllSelected = false;
            }

        }

        public override void OKClick(IDialogParameters dp)
        {
            // The occupied check uses the stored bytes, because SelectAction clears every slot's
            // Select mark.
            if (_operateType == "Saving")
            {
                if (SelectItem == null)
                {
                    // Falls back to the key text itself when no lookup is set or it returns null.
                    Growl.Warning(LanguageResources.Lookup?.Invoke("WarningSelectedTxt") ?? "WarningSelectedTxt");
                    return;
                }
                // An occupied slot shows the question and stays open; the save goes through only
                // in OverwriteCommand.
                if (HoldsPreset(SelectItem.Index))
                {
                    ShowDialog = true;
                    return;
                }
            }
            AllCommand.Execute();
            base.OKClick(dp);
        }

        /// <summary>
        /// 查找第一个可用的Preset
        /// </summary>
        /// <returns></returns>
        private int FindFirstAvailableCount(byte[] idControl)
        {
            int firstCount = 0;
            for (int i = 0; i < 28; i++)//预设
            {
                if (idControl[i] == 0)
                {
                    firstCount = i;
                    break;
                }
            }
            return firstCount;
        }

        private void SelectAction(PresetItemModel model)
        {
            // With no list yet (the worker has not run), the click selects nothing; a double-click
            // still goes on to OK.
            if (this.PresetList != null)
            {
                foreach (var item in this.PresetList)
                {
                    item.Select = false;
                }
                model.Select = true;
                this.SelectItem = model;
            }
        }

        /// <summary>
        /// Goes through the same OKClick checks, so a double-click on an occupied slot in "Saving"
        /// mode raises the question as well.
        /// </summary>
        private void MouseDoubleSelectAction(PresetItemModel model)
        {
            SelectAction(model);
            OKClick(null);
        }

        /// <summary>
        /// Keeps the dialog open while the overwrite question is showing.
        /// </summary>
        public override bool CanCloseDialog()
        {
            return !ShowDialog;
        }

        private bool _showDialog;
        /// <summary>The overwrite question is showing over the slots.</summary>
        public bool ShowDialog
        {
            get { return _showDialog; }
            set { this.SetProperty(ref _showDialog, value); }
        }

        private DelegateCommand<string> _overwriteCommand;
        /// <summary>The overwrite question's answer: "Yes" saves into the used slot, any other keeps the dialog open.</summary>
        public DelegateCommand<string> OverwriteCommand
        {
            get
            {
                return _overwriteCommand ?? (_overwriteCommand = new DelegateCommand<string>(answer =>
                {
                    // The question is hidden whatever the answer, so a "No" returns the user to
                    // the slot list.
                    ShowDialog = false;
                    if (answer != "Yes") return;
                    AllCommand.Execute();
                    // Calls the base OKClick directly, so the "Saving" checks do not run again and
                    // raise the question a second time.
                    base.OKClick(null);
                }));
            }
        }

        private void ExecuteAllCommand()
        {
            // Slots already selected stay selected; with AllSelected false, nothing changes.
            foreach (var item in PresetList.Where(p => p.Select == false))
            {
                item.Select = AllSelected;
            }
        }
    }
}
