/*
 * Shows the volume change log as a list in a dialog that can always be closed and does nothing
 * when closed. IsNullText flags an empty log so the view can show an empty-state text.
 */
using DevOperate;
using DevOperate.数据结构模型;
using Mconsole.Commom;
using Prism.Commands;
using Prism.Events;
using Prism.Modularity;
using Prism.Mvvm;
using Prism.Regions;
using Prism.Services.Dialogs;
using System;
using System.Collections.Generic;

namespace Mconsole.Modules.ViewModels.Wins
{
    /// <summary>
    /// Implements IDialogAware directly rather than through WinViewModelBase. The log lists the
    /// volume changes the current device's message holds.
    /// </summary>
    public class VolumeActionLogViewModel : BindableBase, IDialogAware
    {   
        #region 属性

        public event Action<IDialogResult> RequestClose;

        private List<VolumeActionLogProperties> _volumeActionLogList = new List<VolumeActionLogProperties>();

        public List<VolumeActionLogProperties> VolumeActionLogList
        {
            get { return _volumeActionLogList; }
            set { SetProperty(ref _volumeActionLogList, value); }
        }


        private bool _isnullText = false;

        public bool IsNullText
        {
            get { return _isnullText; }
            set { SetProperty(ref _isnullText, value); }
        }


        private string _title;

        public string Title
        {
            get { return _title; }
            private set { _title = value; }
        }



        #endregion

        public bool CanCloseDialog()
        {
            return true;
        }

        public void OnDialogClosed()
        {

        }

        public void OnDialogOpened(IDialogParameters parameters)
        {
            // The list is reloaded each time the dialog opens. If the current device message or
            // its log model is null, the list falls back to empty, so Count on the next line is
            // always readable.
            VolumeActionLogList = CSysMess.CurMess?.VolumeActionLogModel?.VolumeActionLogProperties ?? new List<VolumeActionLogProperties>();
            IsNullText = VolumeActionLogList.Count == 0;
        }
    }
}
