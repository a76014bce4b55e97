using DevOperate;
using System.Windows;

namespace Mconsole.Modules.ViewModels
{
    /// <summary>
    /// View model for the automix block. It binds each parameter of Models to the analyser.
    /// </summary>
    public class AutoMixProcessViewModel : ProcessViewModelBase
    {
        private ProMixer _models;
        public ProMixer Models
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
        /// <summary>
        /// An empty Models creates no properties.
        /// </summary>
        public override void CreateData()
        {
            foreach (var p in Models)
            {
                CreateProperty(p, Analytical);
            }
        }
    }
}
