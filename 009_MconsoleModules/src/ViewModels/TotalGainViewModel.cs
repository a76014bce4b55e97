/*
 * Manages the device-wide input and output total switches and the function buttons shown beside
 * them. The constructor builds one ChannelFunctionModel per entry of TotalModule.TotalCreatParame
 * for each side, reads the totals from CurMess and registers refreshes with EventDispatcher.
 * Clicking a function unlocks that button alone on its side, stores the function on InModel or
 * OutModel and opens the SetTotalView dialog with that model.
 */
using System;
using System.Collections.Generic;
using Prism.Commands;
using Mconsole.Commom.MVVM;
using DevOperate;
using Prism.Ioc;
using Prism.Services.Dialogs;
using Mconsole.Modules.Models.FunctionModule;
using Calvonia.Modules.Models.FunctionModule;

namespace Mconsole.Modules.ViewModels
{
    public class TotalGainViewModel : ViewModelBase
    {
        public TotalGainViewModel(IDialogService dialogService)
        {
            _dialogService = dialogService;
            // Each side gets its own model objects, so locking buttons on one side leaves the
            // other untouched.
            foreach (var item in TotalModule.TotalCreatParame)
            {
                //右侧可视化区域
                ChannelFunctionModel model = new ChannelFunctionModel(item);
                model.Is_show = true;
                InFunList.Add(model);
            }
            foreach (var item in TotalModule.TotalCreatParame)
            {
                ChannelFunctionModel model = new ChannelFunctionModel(item);
                model.Is_show = true;
                OutFunList.Add(model);
            }
            // Needs at least two entries in TotalCreatParame or the List indexer throws; the input
            // side starts with its first function unlocked, the output side with its second.
            InFunList[0].IsLock = false;
            OutFunList[1].IsLock = false;
            ShowIn = true;
            ShowOut = true;
            LockIn = true;
            LockOut = true;
            CreateData();
            // Plain assignment replaces any handler held before, so only the most recently built
            // view model is refreshed by these notifications.
            EventDispatcher.TotalInModel_Action = OnPresetLocChanged_Action;
            EventDispatcher.TotalOutModel_Action = OnPresetLocChanged_Action;
            EventDispatcher.PluginChanged_Actiion = OnPresetLocChanged_Action;

        }
        private string guid { get; set; }
        /// <summary>
        /// Read once when the instance is created; a later change to CSysMess.CurMess is not seen
        /// by this view model.
        /// </summary>
        private readonly DevMess _curMess = CSysMess.CurMess;
        private readonly DevRelatedInfo _curDevRel = CSysMess.CurDevRel;
        private readonly IDialogService _dialogService;
        private Enum_Channel_Type In_ChannelType;
        private Enum_Channel_Type Out_ChannelType;
        public List<ChannelFunctionModel> InFunList { get; set; } = new List<ChannelFunctionModel>();
        public List<ChannelFunctionModel> OutFunList { get; set; } = new List<ChannelFunctionModel>();
        public DevMess CurMess { get => _curMess; }
        public DevRelatedInfo CurDevRel { get => _curDevRel; }

        private DelegateCommand<ChannelFunction> _In_functionCommand;
        public DelegateCommand<ChannelFunction> In_FunctionCommand
        {
            get
            {
                // Created on first access and cached, so every binding shares one command.
                if (_In_functionCommand == null)
                    _In_functionCommand = new DelegateCommand<ChannelFunction>(In_Function_Click);
                return _In_functionCommand;
            }
        }
        private DelegateCommand<ChannelFunction> _Out_functionCommand;
        public DelegateCommand<ChannelFunction> Out_FunctionCommand
        {
            get
            {
                if (_Out_functionCommand == null)
                    _Out_functionCommand = new DelegateCommand<ChannelFunction>(Out_Function_Click);
                return _Out_functionCommand;
            }
        }
        private void In_Function_Click(ChannelFunction model)
        {
            // Exclusive selection: the entry whose function equals the clicked one is unlocked and
            // all others locked; if none match, every entry ends up locked.
            for (int i = 0; i < InFunList.Count; i++)
            {
                if (model.Equals(InFunList[i].MyChannelFunction))
                {
                    InFunList[i].IsLock = false;
                }
                else
                {
                    InFunList[i].IsLock = true;
                }
            }
            InModel.CurFunction = model;
            DialogParameters keys = new DialogParameters();
            keys.Add("Model", InModel);
            // The close callback ignores the dialog result.
            _dialogService.ShowDialog(NameList.SetTotalView, keys, r =>
            {
                
            });
        }
        private void Out_Function_Click(ChannelFunction model)
        {
            for (int i = 0; i < OutFunList.Count; i++)
            {
                if (model.Equals(OutFunList[i].MyChannelFunction))
                {
                    OutFunList[i].IsLock = false;
                }
                else
                {
                    OutFunList[i].IsLock = true;
                }
            }
            // Mirrors the input click for the output list and OutModel.
            OutModel.CurFunction = model;
            DialogParameters keys = new DialogParameters();
            keys.Add("Model", OutModel);
            _dialogService.ShowDialog(NameList.SetTotalView, keys, r =>
            {
                
            });
        }
        private TotalBypass _inModel;
        private TotalBypass _outModel;
        public TotalBypass InModel
        {
            get { return _inModel; }
            set { _inModel = value; RaisePropertyChanged(); }
        }
        public TotalBypass OutModel
        {
            get { return _outModel; }
            set { _outModel = value; RaisePropertyChanged(); }
        }

        private bool _showIn;

        public bool ShowIn
        {
            get { return _showIn; }
            set { _showIn = value; RaisePropertyChanged(); }
        }
        private bool _showOut;

        public bool ShowOut
        {
            get { return _showOut; }
            set { _showOut = value; RaisePropertyChanged(); }
        }


        private bool _lockIn;

        public bool LockIn
        {
            get { return _lockIn; }
            set { _lockIn = value; RaisePropertyChanged(); }
        }
        private bool _lockOut;

        public bool LockOut
        {
            get { return _lockOut; }
            set { _lockOut = value; RaisePropertyChanged(); }
        }
        private void CreateData()
        {
            SyncData();
        }

        /// <summary>The input and output totals (the device's all-channel switches) as the device holds them.</summary>
        private void SyncData()
        {
            // Replaces rather than updates the models, so each call raises PropertyChanged for
            // both; a missing CurMess or total yields an empty TotalBypass, keeping both models
            // non-null.
            InModel = CurMess?.In_TotalBypas ?? new TotalBypass();
            OutModel = CurMess?.Out_TotalBypas ?? new TotalBypass();
        }
        /// <summary>
        /// Called by the dispatcher for input, output and plugin changes alike, each of which
        /// re-reads both totals.
        /// </summary>
        protected void OnPresetLocChanged_Action()
        {
            SyncData();
        }
    }
}
