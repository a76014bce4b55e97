using System.Windows;
using DevOperate;

namespace Mconsole.Modules.ViewModels
{
    /// <summary>
    /// View model for the input power block. It binds each parameter of a gain model; the channel
    /// name is held but not bound here.
    /// </summary>
    public class InputPowerProcessViewModel : ProcessViewModelBase
    {
        private ProGain models;
        private ProChanel_Name_Set chanel_Name;

        public ProGain Models
        {
            get { return models; }
            set
            {
                if (value != models)
                {
                    models = value;
                }
            }
        }
        public ProChanel_Name_Set Chanel_Name
        {
            get { return chanel_Name; }
            set
            {
                if (value != chanel_Name)
                {
                    chanel_Name = value;
                }
            }
        }

        public override void CreateData()
        {
            // An empty Models creates no properties.
            foreach (var p in Models)
            {
                CreateProperty(p, Analytical);
            }
        }
    }
}
