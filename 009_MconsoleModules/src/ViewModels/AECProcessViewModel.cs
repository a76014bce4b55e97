using System.Collections.Generic;
using DevOperate;

namespace Mconsole.Modules.ViewModels
{
    /// <summary>
    /// View model for one channel's AEC block: the device's AEC block of this channel.
    /// </summary>
    public class AECProcessViewModel : ProcessViewModelBase
    {
        private ProAEC_Channel_Set _models;
        public ProAEC_Channel_Set Models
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

        /// <summary>The tile's mode choices: the keys "0", "1" and "2" are the stored values; the text only labels them.</summary>
        public List<ComboxItem> Items { get; set; }

        public override void CreateData()
        {
            Items = new List<ComboxItem>();
            ComboxItem Mode0 = new ComboxItem("0", "Pass Through");
            Items.Add(Mode0);
            ComboxItem Mode1 = new ComboxItem("1", "Process");
            Items.Add(Mode1);
            ComboxItem Mode2 = new ComboxItem("2", "Mute");
            Items.Add(Mode2);

            base.CreateData();
            Models = ChannelBlock(CurMess?.AEC_Channel_Set);
        }
    }
}
