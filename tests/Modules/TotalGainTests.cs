using DevOperate;
using Mconsole.Commom.DAL;
using Mconsole.Modules;
using Mconsole.Modules.ViewModels;
using Prism.Services.Dialogs;
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Mconsole.Tests.Modules
{
    /// <summary>The total gain panel: the stored channel functions, each opening the total settings of its side.</summary>
    [Collection("BaseDAL")]
    public class TotalGainTests : TempDatabaseTest
    {
        private readonly List<(string Name, IDialogParameters Parameters)> _shown = new List<(string, IDialogParameters)>();

        public override void Dispose()
        {
            CSysMess.CurMess = null;
            base.Dispose();
        }

        [Fact]
        public void AFunctionClickOpensTheDevicesInputTotalsForThatFunction()
        {
            foreach ((int index, string module) in new[] { (1, "MUTE"), (0, "PHASE") })
                BaseDAL.Insert(BaseDAL.DataDBName, "ChannelFunction", new ChannelFunction { Identity = "1", IsDisplay = true, index = index, module = module });
            TotalBypass inTotals = new TotalBypass();
            CSysMess.CurMess = new DevMess { In_TotalBypas = inTotals, Out_TotalBypas = new TotalBypass() };

            TotalGainViewModel panel = new TotalGainViewModel(new Dialogs(_shown));
            Assert.Equal(new[] { "PHASE", "MUTE" }, panel.InFunList.Select(f => f.MyChannelFunction.module));

            panel.In_FunctionCommand.Execute(panel.InFunList[1].MyChannelFunction);

            Assert.Equal(new[] { true, false }, panel.InFunList.Select(f => f.IsLock));
            Assert.Equal(NameList.SetTotalView, _shown.Single().Name);
            Assert.Same(inTotals, _shown.Single().Parameters.GetValue<TotalBypass>("Model"));
            Assert.Equal("MUTE", inTotals.CurFunction.module);
        }

        class Dialogs : IDialogService
        {
            readonly List<(string, IDialogParameters)> _shown;
            public Dialogs(List<(string, IDialogParameters)> shown) => _shown = shown;
            public void Show(string name, IDialogParameters parameters, Action<IDialogResult> callback) => ShowDialog(name, parameters, callback);
            public void Show(string name, IDialogParameters parameters, Action<IDialogResult> callback, string windowName) => ShowDialog(name, parameters, callback);
            public void ShowDialog(string name, IDialogParameters parameters, Action<IDialogResult> callback, string windowName) => ShowDialog(name, parameters, callback);
            public void ShowDialog(string name, IDialogParameters parameters, Action<IDialogResult> callback) => _shown.Add((name, parameters));
        }
    }
}
