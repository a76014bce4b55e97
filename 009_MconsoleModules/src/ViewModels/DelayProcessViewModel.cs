using DevOperate;
using System.Windows;

namespace Mconsole.Modules.ViewModels
{
    /// <summary>
    /// View model for the delay block. It binds each delay parameter and the mixer's Mute.
    /// </summary>
    public class DelayProcessViewModel : ProcessViewModelBase
    {
        private ProDelay _models;
        public ProDelay Models
        {
            get { return _models; }
            set
            {
                if (value != _models)
                {
                    _models = value;
                }
            }
        }
        public override void CreateData()
        {
            foreach (var p in Models)
            {
                CreateProperty(p, Analytical);
            }
            // Mute is bound to the mixer rather than to the delay model.
            CreateProperty("Mute", Mixer);
        }
    }
}
