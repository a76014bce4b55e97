using DevOperate;

namespace Mconsole.Modules.ViewModels
{
    /// <summary>
    /// View model for the gain block. It holds the channel's gain model; the channel name is held
    /// but not bound here.
    /// </summary>
    public class GainProcessViewModel : ProcessViewModelBase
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
            // The gain and name of this channel, of the tile's channel type.
            Models = ChannelBlock(CurMess?.Get_Gain_For_Type(ChannelType));
            Chanel_Name = ChannelBlock(CurMess?.Get_ChannelNames_For_Type(ChannelType));
        }

        /// <summary>
        /// The gain panel of the tile's channel type (no GainView exists): OutPutView for an
        /// output, else InPutView, whose rows hold these same gain and name blocks.
        /// </summary>
        public override string PanelName => ChannelType == Enum_Channel_Type.Out ? "OutPutView" : "InPutView";
    }
}
