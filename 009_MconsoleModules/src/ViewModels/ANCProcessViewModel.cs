using System.Collections.Generic;
using System.Linq;
using DevOperate;

namespace Mconsole.Modules.ViewModels
{
    /// <summary>
    /// View model for one channel's ANC block. It binds the block's parameters and mirrors its
    /// state onto the "ANC_Main" item for this channel.
    /// </summary>
    public class ANCProcessViewModel : ProcessViewModelBase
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
                // The item is matched by artboard and by "Retyle_Set_" plus the channel suffix. If
                // no item has that name, the setter does nothing.
                var processItem = SelectItems.FirstOrDefault(p => p.Artboard == "ANC_Main" && p.Leafer == "Retyle_Set_" + Channal);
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
        /// Run this once per instance, because every call adds the mixer and property handlers
        /// again.
        /// </summary>
        public override void CreateData()
        {
            Items = new List<ComboxItem>();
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
                PropertyAutoChanged += Set__ANC_Channel_Set_PathChangedEvent;
                CreateProperty(p, Analytical);
            }
            PropertyAutoChanged += Set_PathChangedEvent;
            CreateProperty("Mute", Mixer);
        }

        private void Mixer_MuteChangedEvent(Mixer mixer)
        {
            // This matches when Mute is 0 and Enable is "1", or when Mute is 1 and Enable is
            // anything else.
            if (mixer.Mute == ((Models["Enable"] == "1") ? 0 : 1))
            {

                SelectItems.FirstOrDefault(p => p.Artboard == "ANC_Main" && p.Leafer == "Retyle_Set_" + Channal).Check = true;
            }
        }

        private void Mixer_AutoPropertyChangedEvent(string chan)
        {
            // Unlike AEC, this reacts to the channel whatever the Enable value is, and it always
            // looks up the input source.
            if (Device.Channel2Variable(chan) == Mixer.DeviceChan)
            {
                memory.SetMemory(Models,Channal);
                currentMemory = Models;
                GetResult();

                var items = Mixer.InputDanteNames;
                // If the input name list is empty, ZH_Class keeps its previous value.
                if (items.Count > 0)
                    ZH_Class = items.FirstOrDefault(p => p.Variable == Device.Chan2Variable(Models["Input_Source"]));
            }
        }

        private void Set__ANC_Channel_Set_PathChangedEvent(string chan)
        {
        }

        private void Set_PathChangedEvent(string chan)
        {
            // Shows the gain plus GainOffset to one decimal place, e.g. 3.5 with an offset of -1
            // gives "2.5 dB".
            if (chan == GetString(Gain))
                SelectItems.FirstOrDefault(p => p.Artboard == "ANC_Main" && p.Leafer == "Retyle_Set_" + Channal).Content = string.Format("{0:0.0} dB", double.Parse(Models[Gain])+ GainOffset);
            // The meter check applies only while IsRatio is true.
            if ( IsRatio == true)
            {
                if (chan == GetString("Output_Meter", "Circulation"))
                    SelectItems.FirstOrDefault(p => p.Artboard == "ANC_Main" && p.Leafer == "Retyle_Set_" + Channal).Check = true;

            }
        }

        private void GetResult()
        {
        }
    }
}
