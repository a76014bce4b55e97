using System.Collections.Generic;
using System.Linq;
using DevOperate;
using Prism.Mvvm;

namespace Mconsole.Modules.ViewModels
{
    /// <summary>
    /// The channel link page (ChannelLinkView): one row per input channel of the current device,
    /// numbered from 1; the view takes the first checked row as the channel linked.
    /// </summary>
    public class ChannelLinkViewModel : BindableBase
    {
        public List<ChannelLinkViewData> ChannelList { get; } = Enumerable.Range(1, CSysMess.CurMess?.In_ChannelNames?.Count ?? 0).Select(n => new ChannelLinkViewData { Num = n }).ToList();
    }
}
