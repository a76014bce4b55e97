using Prism.Events;
using Prism.Services.Dialogs;

namespace Mconsole.Commom.EventAggregators
{
    /// <summary>A pop-up dialog's result, published to the screen that opened it.</summary>
    public class PopRequestEvent : PubSubEvent<IDialogResult>
    {
    }
}
