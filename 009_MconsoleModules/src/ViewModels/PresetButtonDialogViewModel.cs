/*
 * Drives the shared message dialog. OnDialogOpened copies the texts and button settings from the
 * dialog parameters into bindable properties. The view's buttons call ClickCommand with a button
 * name, and Click closes the dialog with the matching result. Subclasses such as PopupTipViewModel
 * replace OnDialogOpened but keep these properties and Click.
 */
using Prism.Commands;
using Prism.Services.Dialogs;

namespace Mconsole.Modules.ViewModels
{
    /// <summary>
    /// The message dialogs of the device preset window ("TwoButtonDialog", "ThreeButtonDialog",
    /// "AcceptCancelDialog", "SetPresetsDialog"): a message with up to three buttons, OK (OkStr),
    /// the middle one (MidStr, closes with Abort and hands its text back as "injection") and
    /// Cancel (CanselStr), each shown as its parameters say.
    /// </summary>
    public class PresetButtonDialogViewModel : WinViewModelBase
    {
        private string _midStr;
        /// <summary>
        /// OkStr and CanselStr keep these texts unless the parameters name them.
        /// </summary>
        private string _okStr = "确定";
        private string _canselStr = "取消";
        private bool _midVis;
        private bool _midEnable;
        private bool _canselVis = true;

        public PresetButtonDialogViewModel()
        {
            ClickCommand = new DelegateCommand<string>(Click);
        }

        public DelegateCommand<string> ClickCommand { get; }

        public string MidStr { get => _midStr; set => SetProperty(ref _midStr, value); }
        public string OkStr { get => _okStr; set => SetProperty(ref _okStr, value); }
        public string CanselStr { get => _canselStr; set => SetProperty(ref _canselStr, value); }
        public bool MidVis { get => _midVis; set => SetProperty(ref _midVis, value); }
        public bool MidEnable { get => _midEnable; set => SetProperty(ref _midEnable, value); }
        public bool CanselVis { get => _canselVis; set => SetProperty(ref _canselVis, value); }

        public override void OnDialogOpened(IDialogParameters parameters)
        {
            Title = parameters.GetValue<string>("Title");
            Message = parameters.GetValue<string>("Message");
            MidStr = parameters.GetValue<string>("MidStr");
            MidEnable = Flag(parameters, "MidEnable", false);
            // MidEnable is read first because it is MidVis's default. MidEnable "True" with no
            // MidVis key therefore shows an enabled middle button.
            MidVis = Flag(parameters, "MidVis", MidEnable);
            CanselVis = Flag(parameters, "CanselVis", true);
            if (parameters.ContainsKey("OkStr"))
                OkStr = parameters.GetValue<string>("OkStr");
            if (parameters.ContainsKey("CanselStr"))
                CanselStr = parameters.GetValue<string>("CanselStr");
        }

        /// <summary>
        /// A present key counts as true only when its text parses as a bool that is true, with case
        /// ignored. So "yes" or a null value gives false rather than the fallback.
        /// </summary>
        private static bool Flag(IDialogParameters parameters, string key, bool otherwise)
        {
            return parameters.ContainsKey(key) ? bool.TryParse(parameters.GetValue<string>(key), out bool on) && on : otherwise;
        }

        private void Click(string button)
        {
            DialogResult result;
            // Any button text other than "Mid" or "OK", null included, closes with Cancel.
            if (button == "Mid")
            {
                result = new DialogResult(ButtonResult.Abort);
                result.Parameters.Add("injection", MidStr);
            }
            else
                result = new DialogResult(button == "OK" ? ButtonResult.OK : ButtonResult.Cancel);
            RaiseRequestClose(result);
        }
    }
}
