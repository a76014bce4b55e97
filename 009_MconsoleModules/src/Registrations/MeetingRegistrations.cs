/*
 * Registers the meeting area with the Prism container. Pages are registered for region navigation,
 * each keyed by its class name. Dialogs are paired with their view models under a name. The dialog
 * service and the navigating frame reach a view only by the exact key given here.
 */
using Mconsole.Modules.Dialogs;
using Mconsole.Modules.ViewModels;
using Mconsole.Modules.Views;
using Prism.Ioc;

namespace Mconsole.Modules
{
    /// <summary>Meeting devices and wireless: the meeting view, the pages its frame shows by view name, and the dialogs they open.</summary>
    internal static class MeetingRegistrations
    {
        public static void Register(IContainerRegistry containerRegistry)
        {
            containerRegistry.RegisterForNavigation<MeetingView>(nameof(MeetingView));
            containerRegistry.RegisterForNavigation<WirelessMicManagement>(nameof(WirelessMicManagement));
            containerRegistry.RegisterForNavigation<WirelessHostManagement>(nameof(WirelessHostManagement));
            // The pairing dialog's key is a literal rather than the view's name, so callers must
            // ask for it by this string.
            containerRegistry.RegisterDialog<WirelessMicPairingView, WirelessMicPairingViewModel>("WirelessMicPairingDialog");
            containerRegistry.RegisterForNavigation<DevManagementView>(nameof(DevManagementView));
            containerRegistry.RegisterForNavigation<DevBatchManagementView>(nameof(DevBatchManagementView));
            // Confirm and Messager are two different views over the same view model type.
            containerRegistry.RegisterDialog<Confirm, TipsViewModel>(nameof(Confirm));
            containerRegistry.RegisterDialog<Messager, TipsViewModel>(nameof(Messager));
            containerRegistry.RegisterDialog<EQWindow, EQWindowViewModel>(nameof(EQWindow));
            containerRegistry.RegisterDialog<WiredMicManagementView, WiredMicManagementViewModel>(nameof(WiredMicManagementView));
            containerRegistry.RegisterDialog<UsbPairingCheckView, UsbPairingCheckViewModel>(nameof(UsbPairingCheckView));
            // The same view and view model pair is registered a second time under another key, so
            // either name opens it.
            containerRegistry.RegisterDialog<UsbPairingCheckView, UsbPairingCheckViewModel>("LogOffice2View");
        }
    }
}
