using Prism.Events;
using Prism.Services.Dialogs;
using Mconsole.Commom.Helper;
using Prism.Common;
using Mconsole.Commom.Instrument;
using System.Windows;

namespace Mconsole.Commom.Events
{
    /// <summary>
    /// Prism event whose subscribers receive grouped value changes as IParameters.
    /// </summary>
    public class GroupSetValueEvent : PubSubEvent<IParameters>
    {
    }
}
