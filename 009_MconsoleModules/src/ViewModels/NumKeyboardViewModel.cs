using Prism.Services.Dialogs;

namespace Mconsole.Modules.ViewModels
{
    /// <summary>
    /// The number entry dialog ("NumKeyboard"): its OK hands the text back as "msg".
    /// </summary>
    public class NumKeyboardViewModel : WinViewModelBase
    {
        private string _text;

        public string Text { get => _text; set => SetProperty(ref _text, value); }

        public override void OKClick(IDialogParameters dp)
        {
            DialogResult result = new DialogResult(ButtonResult.OK);
            result.Parameters.Add("msg", Text ?? string.Empty);
            RaiseRequestClose(result);
        }
    }
}
