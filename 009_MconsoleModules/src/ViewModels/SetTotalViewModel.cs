using DevOperate;
using Mconsole.Commom.Helper;
using Mconsole.Services;
using Prism.Services.Dialogs;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace Mconsole.Modules.ViewModels
{
    /// <summary>
    /// The total settings dialog of the total gain panel (NameList.SetTotalView): the all-channel
    /// switches of one side (its TotalBypass, handed in as "Model"), titled by the function being set.
    /// A switch sets the blocks it names on every channel of the side and sends each.
    /// </summary>
    public class SetTotalViewModel : WinViewModelBase
    {
        /// <summary>Each switch's blocks (their module in the device files), set code and the value it sets in a block.</summary>
        private static readonly Dictionary<string, (string Module, CFunIndex Fun, Action<object, byte> Set)> Switches = new Dictionary<string, (string, CFunIndex, Action<object, byte>)>
        {
            [nameof(TotalBypass.MuteAll)] = ("Gain", CFunIndex.FUN_GAIN_SET, (b, v) => ((ProGain)b).Gain.Mute = v),
            [nameof(TotalBypass.PhaseAll)] = ("Gain", CFunIndex.FUN_GAIN_SET, (b, v) => ((ProGain)b).Gain.Phase = v),
            [nameof(TotalBypass.DelayBypassAll)] = ("Delay", CFunIndex.FUN_DELAY_SET, (b, v) => ((ProDelay)b).Delay.Bypass = v),
            [nameof(TotalBypass.NgBypassAll)] = ("NoiseGateBypass", CFunIndex.FUN_NOISEGATE_SET, (b, v) => ((ProBypass)b).Bypass.BpValue = v),
            [nameof(TotalBypass.ExtenderBypassAll)] = ("ExtenderBypass", CFunIndex.FUN_EXTENDER_SET, (b, v) => ((ProBypass)b).Bypass.BpValue = v),
            [nameof(TotalBypass.PEQByPassAll)] = ("EQBypass", CFunIndex.FUN_EQ_BYPASS_SET, (b, v) => ((ProBypass)b).Bypass.BpValue = v),
            [nameof(TotalBypass.CompByPassAll)] = ("CompBypass", CFunIndex.FUN_COMPRESSOR_SET, (b, v) => ((ProBypass)b).Bypass.BpValue = v),
            [nameof(TotalBypass.LimitByPassAll)] = ("LimiterBypass", CFunIndex.FUN_LIMITER_SET, (b, v) => ((ProBypass)b).Bypass.BpValue = v),
        };

        private TotalBypass _model;
        public TotalBypass Model
        {
            get { return _model; }
            set { _model = value; RaisePropertyChanged(); }
        }

        /// <summary>The side the switches are of, as the device files name it ("Input", "Output").</summary>
        private string _side;

        public override void OnDialogOpened(IDialogParameters parameters)
        {
            Model = parameters.GetValue<TotalBypass>("Model");
            Title = Model?.CurFunction?.txt;
            _side = Model != null && Model == CSysMess.CurMess?.Out_TotalBypas ? "Output" : "Input";
            if (Model != null)
                Model.PropertyChanged += Model_PropertyChanged;
        }

        public override void OnDialogClosed()
        {
            if (Model != null)
                Model.PropertyChanged -= Model_PropertyChanged;
        }

        /// <summary>A switch set: its blocks on every channel of the side take it and go to the device.</summary>
        private void Model_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (!Switches.TryGetValue(e.PropertyName ?? "", out var sw)) return;
            byte on = (bool)typeof(TotalBypass).GetProperty(e.PropertyName).GetValue(Model) ? (byte)1 : (byte)0;
            IDictionary blocks = DevHelper.ModuleList(CSysMess.CurMess, sw.Module, _side, "", out string prefix);
            if (blocks == null) return;
            foreach (DictionaryEntry block in blocks)
            {
                if (!((string)block.Key).StartsWith(prefix)) continue;
                sw.Set(block.Value, on);
                DevOperateRelevantMethod.Instance?.SendBlock(CSysMess.CurDevRel, block.Value, sw.Fun);
            }
        }
    }
}
