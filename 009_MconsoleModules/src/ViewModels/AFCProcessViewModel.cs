using DevOperate;
using System.Windows;
using System.Windows.Input;

namespace Mconsole.Modules.ViewModels
{
    /// <summary>
    /// View model for the feedback block. It binds each parameter of Models and the mixer's Mute.
    /// </summary>
    public class AFCProcessViewModel : ProcessViewModelBase
    {
        private ProFeedBack _models;
        public ProFeedBack Models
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
            CreateProperty("Mute", Mixer);

            // Registers "Enable" as a key in Accident after the properties have been created.
            Accident.Add(new Accident_File() { Key = "Enable" });
        }
    }
}
