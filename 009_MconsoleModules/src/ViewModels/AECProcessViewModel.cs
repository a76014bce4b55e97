using System.Collections.Generic;
using System.Linq;
using DevOperate;

namespace Mconsole.Modules.ViewModels
{
    /// <summary>
    /// View model for one channel's AEC block. It binds the block's parameters and mirrors its
    /// state onto the "AEC_Main" item for this channel.
    /// </summary>
    public class AECProcessViewModel : ProcessViewModelBase
    {
        private bool _check;
        public bool Check
        {
            get
            {
                return _check;
            }
            set
            {
                // The item is matched by artboard and by "AEC_Channel_Set_" plus the channel
                // suffix. If no item has exactly that name, the setter does nothing.
                var processItem = SelectItems.FirstOrDefault(p => p.Artboard == "AEC_Main" && p.Leafer == "AEC_Channel_Set_" + Channal);
                if (processItem == null) return;
                if (this.SelectItems.Count > 0)
                {
                    var model =  Models["Enable"] == "1";
                    // When value is true, Enabled copies the Enable flag; when value is false, it
                    // takes the inverse of Enable.
                    processItem.Enabled = value ? model : !model;
                }
            }
        }

        /// <summary>
        /// Builds the three mode choices, hooks the mixer events, then creates the bound
        /// properties. Run it once per instance, because every call adds the handlers again.
        /// </summary>
        public override void CreateData()
        {
            Items = new List<ComboxItem>();
            // The keys "0", "1" and "2" are the stored values; the text only labels them.
            ComboxItem Mode0 = new ComboxItem("0", "Pass Through");
            Items.Add(Mode0);
            ComboxItem Mode1 = new ComboxItem("1", "Process");
            Items.Add(Mode1);
            ComboxItem Mode2 = new ComboxItem("2", "Mute");
            Items.Add(Mode2);


            Mixer.MuteChangedEvent += Mixer_MuteChangedEvent;
            Mixer.AutoPropertyChangedEvent += Mixer_AutoPropertyChangedEvent;

            foreach (var p in Models)
            {
                // This handler is added once per entry in Models, so a single change invokes it
                // that many times.
                PropertyAutoChanged += Set__AEC_Channel_Set_PathChangedEvent;
                CreateProperty(p, Analytical);
            }
            // This handler is added after the loop, so it runs once per change, after the
            // per-entry handlers.
            PropertyAutoChanged += Set_PathChangedEvent;
            CreateProperty("Mute", Mixer);
        }

        private void Mixer_MuteChangedEvent(Mixer mixer)
        {
            // This matches when Mute is 0 and Enable is "1", or when Mute is 1 and Enable is
            // anything else.
            if (mixer.Mute == ((Models["Enable"] == "1") ? 0 : 1))
            {

                SelectItems.FirstOrDefault(p => p.Artboard == "AEC_Main" && p.Leafer == "AEC_Channel_Set_" + Channal).Check = true;
            }
        }

        private void Mixer_AutoPropertyChangedEvent(string chan)
        {
            // Reacts only to this device channel, and only while Enable is "1".
            if (Device.Channel2Variable(chan) == Mixer.DeviceChan && Models["Enable"] == "1")
            {
                // The current Models are stored for this channel before the result is recomputed.
                memory.SetMemory(Models,Channal);
                currentMemory = Models;
                GetResult();
                // The source is looked up only when no selection text is set. An empty input name
                // list leaves ZH_Class unchanged.
                if (string.IsNullOrWhiteSpace(ZH_ComboBox_Set))
                {
                    var items = Mixer.InputDanteNames;
                    if (items.Count > 0)
                        ZH_Class = items.FirstOrDefault(p => p.Variable == Device.Chan2Variable(Models["Input_Source"]));
                }
            }
        }

        private void Set__AEC_Channel_Set_PathChangedEvent(string chan)
        {
        }

        private void Set_PathChangedEvent(string chan)
        {
            // Shows the gain plus GainOffset to one decimal place; 3.5 with an offset of -1 gives
            // "2.5 dB". The parse uses the current culture.
            if (chan == GetString(Gain))
                SelectItems.FirstOrDefault(p => p.Artboard == "AEC_Main" && p.Leafer == "AEC_Channel_Set_" + Channal).Content = string.Format("{0:0.0} dB", double.Parse(Models[Gain])+ GainOffset);

            // The meter check applies only while IsRatio is true.
            if ( IsRatio == true)
            {
                if (chan == GetString("Output_Meter", "Circulation"))
                    SelectItems.FirstOrDefault(p => p.Artboard == "AEC_Main" && p.Leafer == "AEC_Channel_Set_" + Channal).Check = true;
            }
        }

        private void GetResult()
        {
        }
    }
}
