using Mconsole.Modules.Models.Meeting;
using Prism.Services.Dialogs;

namespace Mconsole.Modules.ViewModels
{
    /// <summary>
    /// Shows what a USB pairing did and closes on OK or cancel: "mmb" is the menu item paired, or
    /// the guid of the host the slot's USB goes to ("IsSlotUsbBundle").
    /// </summary>
    public class UsbPairingCheckViewModel : WinViewModelBase
    {
        public override void OnDialogOpened(IDialogParameters parameters)
        {
            object mmb = parameters.GetValue<object>("mmb");
            Message = mmb is MeetingMenuBase item
                ? $"{item.Name}: {item.MenuText}"
                : $"USB → {mmb}{(parameters.GetValue<bool>("IsSlotUsbBundle") ? " (slot)" : string.Empty)}";
        }
    }
}
