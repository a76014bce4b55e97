using DevOperate;
using System.Linq;

namespace Mconsole.Modules.ViewModels
{
    /// <summary>
    /// View model for the networked-audio input source of one channel. It shows the channel's
    /// name from the device's names of its channel type.
    /// </summary>
    public class InputSourceDanteProcessViewModel : ProcessViewModelBase
    {
        private string _name;
        public string Name
        {
            get { return _name; }
            set
            {
                if (value != _name)
                {
                    _name = value;
                    RaisePropertyChanged();
                }
            }
        }
        public override void CreateData()
        {
            // Reads Value from the pair FirstOrDefault returns, so it gives the default when this
            // channel has no name entry.
            base.CreateData();
            Name = (CurMess?.Get_Names_For_Type(ChannelType))?.FirstOrDefault(p => p.Key == Channel).Value;
        }

        /// <summary>The input source panel, which lists every source of the channel (no InputSourceDanteView exists).</summary>
        public override string PanelName => "InputSourceView";
    }
}
