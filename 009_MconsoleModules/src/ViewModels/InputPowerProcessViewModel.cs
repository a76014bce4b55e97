using DevOperate;

namespace Mconsole.Modules.ViewModels
{
    /// <summary>
    /// View model for the input power block. It holds the channel's gain model; the channel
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
            base.CreateData();
            // The gain and name of this input channel.
            Models = ChannelBlock(CurMess?.Gain_In_List);
            Chanel_Name = ChannelBlock(CurMess?.In_ChannelNames);
        }
    }
}
