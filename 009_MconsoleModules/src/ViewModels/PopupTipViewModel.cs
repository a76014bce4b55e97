/*
 * Fills the one-button tip dialog from its parameters, which may come plainly or with values
 * packed as "key=value$key=value" text. OnDialogOpened unpacks both forms into one dictionary,
 * then reads title, msgs, status and btntype from it. The dia overloads go the other way and turn
 * pairs or packed text into string-valued dialog parameters. On opening it hides the base class's
 * middle and cancel buttons. It also hands DialogService.Instanse, under "PopupTip", a callback
 * that closes with ButtonResult.None.
 */
using Prism.Services.Dialogs;
using System.Collections.Generic;
using System.Linq;

namespace Mconsole.Modules.ViewModels
{
    /// <summary>
    /// The tip dialog ("PopupTip"): a title, a message ("msgs"), its status, and one button
    /// ("btntype"). Its parameters come as pairs or as one "key=value$key=value" text.
    /// </summary>
    public class PopupTipViewModel : PresetButtonDialogViewModel
    {
        private string _status;

        public string Status { get => _status; set => SetProperty(ref _status, value); }

        /// <summary>The dialog parameters of a tip given as pairs.</summary>
        public IDialogParameters dia(Dictionary<string, object> tip)
        {
            DialogParameters parameters = new DialogParameters();
            foreach (KeyValuePair<string, object> pair in tip)
                parameters.Add(pair.Key, pair.Value?.ToString());
            return parameters;
        }

        /// <summary>The dialog parameters of a tip given as "key=value$key=value".</summary>
        public IDialogParameters dia(string tip) => dia(Pairs(tip));

        private static Dictionary<string, object> Pairs(string tip)
        {
            Dictionary<string, object> pairs = new Dictionary<string, object>();
            // Pieces without '=' are dropped and each key ends at the first '='. So
            // "a=1$b=x=y$junk" gives a→"1" and b→"x=y". A repeated key keeps its last value, and
            // null text gives an empty dictionary.
            foreach (string pair in (tip ?? string.Empty).Split('$').Where(p => p.Contains('=')))
                pairs[pair.Substring(0, pair.IndexOf('='))] = pair.Substring(pair.IndexOf('=') + 1);
            return pairs;
        }

        public override void OnDialogOpened(IDialogParameters parameters)
        {
            Dictionary<string, object> tip = new Dictionary<string, object>();
            foreach (string key in parameters.Keys)
            {
                string value = parameters.GetValue<object>(key)?.ToString();
                tip[key] = value;
                // A value holding '$' is rejoined with its key and parsed again. So
                // title="Hi$msgs=Done" yields title "Hi" and msgs "Done", and the parsed title
                // replaces the raw entry.
                if (value != null && value.Contains('$'))
                    foreach (KeyValuePair<string, object> pair in Pairs(key + "=" + value))
                        tip[pair.Key] = pair.Value;
            }
            Title = tip.TryGetValue("title", out object title) ? title?.ToString() : null;
            Message = tip.TryGetValue("msgs", out object msgs) ? msgs?.ToString() : null;
            Status = tip.TryGetValue("status", out object status) ? status?.ToString() : null;
            // Only a missing btntype falls back to "确定"; a btntype that is present with a null
            // value gives null.
            OkStr = tip.TryGetValue("btntype", out object button) ? button?.ToString() : "确定";
            MidVis = false;
            CanselVis = false;
            DialogService.Instanse.Opened("PopupTip", () => RaiseRequestClose(new DialogResult(ButtonResult.None)));
        }

        public override void OnDialogClosed()
        {
            DialogService.Instanse.Closed("PopupTip");
        }
    }
}
