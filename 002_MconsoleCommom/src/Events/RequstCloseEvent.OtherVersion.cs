/*
 * Prism pub-sub event that carries IDialogParameters to each subscriber on Publish.
 */
using Prism.Events;
using Prism.Services.Dialogs;

namespace Mconsole.Commom.Events
{
    public class RequstCloseEvent : PubSubEvent<IDialogParameters>
    {

    }
}
