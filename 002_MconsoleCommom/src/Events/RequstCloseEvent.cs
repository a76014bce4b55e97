/*
 * Prism pub-sub event whose payload is a dialog parameter set.
 */
using Prism.Events;
using Prism.Services.Dialogs;

namespace Mconsole.Commom.Events
{
    public class RequstCloseEvent : PubSubEvent<IDialogParameters>
    {
    }
}
