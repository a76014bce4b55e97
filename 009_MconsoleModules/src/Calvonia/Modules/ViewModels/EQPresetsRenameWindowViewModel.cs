using Mconsole.Modules.ViewModels;
using Prism.Services.Dialogs;
using System;

namespace Calvonia.Modules.ViewModels
{
    /// <summary>
    /// The name dialog of the EQ preset files: shows the question ("Conent") and returns the
    /// preset's file name (".feq" added when missing) as "Material".
    /// </summary>
    public class EQPresetsRenameWindowViewModel : WinViewModelBase
    {
        private string _material;
        public string Material
        {
            get => _material;
            set => SetProperty(ref _material, value);
        }

        public override void OnDialogOpened(IDialogParameters parameters)
        {
            Message = parameters.GetValue<string>("Conent");
            if (parameters.ContainsKey("Width"))
                Width = parameters.GetValue<double>("Width");
        }

        public override void OKClick(IDialogParameters dp)
        {
            string name = Material?.Trim();
            if (string.IsNullOrEmpty(name))
                return;
            if (!name.EndsWith(".feq", StringComparison.OrdinalIgnoreCase))
                name += ".feq";
            RaiseRequestClose(new DialogResult(ButtonResult.OK, new DialogParameters { { "Material", name } }));
        }
    }
}
