using Prism.Events;
using Prism.Services.Dialogs;
using Mconsole.Commom.Helper;
using Prism.Common;
using Mconsole.Commom.Instrument;
using System.Windows;

namespace Mconsole.Commom.Events
{
    /// <summary>
    /// Published with an IParameters payload. Look it up as RemoveHomePageEvent, not by its file
    /// name.
    /// </summary>
    public class RemoveHomePageEvent : PubSubEvent<IParameters>
    {
    } 
}
