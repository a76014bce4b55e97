using DevOperate;
using DevOperate.数据结构模型;
using Mconsole.Modules.ViewModels.Wins;
using Prism.Services.Dialogs;
using System;
using System.Collections.Generic;
using Xunit;

namespace Mconsole.Tests.Modules
{
    /// <summary>The volume log dialog (J27) lists the volume changes the current device holds.</summary>
    public class VolumeActionLogTests : IDisposable
    {
        [Fact]
        public void TheLogListsTheStoredEntries()
        {
            VolumeActionLogProperties entry = new VolumeActionLogProperties { Time = 1700000000, Id = 3, Gain = -6f };
            CSysMess.CurMess = new DevMess { VolumeActionLogModel = new VolumeActionLogModel { VolumeActionLogProperties = new List<VolumeActionLogProperties> { entry } } };
            VolumeActionLogViewModel dialog = new VolumeActionLogViewModel();

            dialog.OnDialogOpened(new DialogParameters());

            Assert.Same(entry, Assert.Single(dialog.VolumeActionLogList));
            Assert.False(dialog.IsNullText);
        }

        public void Dispose() => CSysMess.CurMess = null;
    }
}
