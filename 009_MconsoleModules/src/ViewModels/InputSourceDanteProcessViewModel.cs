using DevOperate;
using System.Linq;

namespace Mconsole.Modules.ViewModels
{
    /// <summary>
    /// View model for the networked-audio input source of one channel. It shows and binds the
    /// channel's name.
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
                    OnPropertyChanged(() => Name);
                }
            }
        }
        public override void CreateData()
        {
            // Reads Value from the pair FirstOrDefault returns, so it gives the default when this
            // channel has no name entry.
            Name = Inputs.DanteChanName.FirstOrDefault(p => p.Key == Chanel).Value;
            CreateProperty("Name");
        }
    }
}
