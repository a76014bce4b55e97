using System.Linq;
using System;
using DevOperate;
using System.Windows;
namespace Mconsole.Modules.ViewModels
{
    /// <summary>
    /// View model for input source selection. It works out which analog and AES input group feeds
    /// this channel.
    /// </summary>
    public class InputSourceProcessViewModel : ProcessViewModelBase
    {
        private ProInSrc _models;
        public ProInSrc Models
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

        #region Property Analog

        private string _analog;
        public string Analog
        {
            get { return _analog; }
            set
            {
                if (value != _analog)
                {
                    _analog = value;
                }
            }
        }
        private string _aes_aA;
        public string AES_A
        {
            get { return _aes_aA; }
            set
            {
                if (value != _aes_aA)
                {
                    _aes_aA = value;
                }
            }
        }
        private string _aes_B;
        public string AES_B
        {
            get { return _aes_B; }
            set
            {
                if (value != _aes_B)
                {
                    _aes_B = value;
                }
            }
        }
        private string _analogChannelIndex;
        public string AnalogChannelIndex
        {
            get { return _analogChannelIndex; }
            set
            {
                if (value != _analogChannelIndex)
                {
                    _analogChannelIndex = value;
                }
            }
        }

        private string _AESchannelIndex;
        public string AESChannelIndex
        {
            get { return _AESchannelIndex; }
            set
            {
                if (value != _AESchannelIndex)
                {
                    _AESchannelIndex = value;
                }
            }
        }



        public override void CreateData()
        {
            var models = Device.inSrcs;
            // Each matching key recomputes the same group, so the last match decides the values
            // shown.
            foreach (var p in models)
            {
                if (p.Key.Contains("Analog_"))
                {
                    // The analog group is channel/8+1 on NANO.LDPA or NANO.SFPA layouts, otherwise
                    // channel/16+1; channel 20 gives 3 or 2.
                    int channelIndex =device.CurrentProcess.Layout.Contains("NANO.LDPA")||device.CurrentProcess.Layout.Contains("NANO.SFPA")? (int.Parse(Chanel) / 8 + 1) : (int.Parse(Chanel) / 16 + 1);
                // Picks the first analog source whose Channel equals that group number.
                var value = Device.inSrcs.FirstOrDefault(o => o.Key.Contains("Analog_") && o.Value.Channel == channelIndex).Value;
                Analog = value.Channel.ToString();
                AnalogChannelIndex = value.Index.ToString();

                }
                if (p.Key.Contains("AES_"))
                {
                    // The AES group is channel/4+1 on NANO.LDPA, otherwise channel/8+1; channel 20
                    // gives 6 or 3.
                    int channelIndex = device.CurrentProcess.Layout.Contains("NANO.LDPA") ? (int.Parse(Chanel) / 4 + 1) : (int.Parse(Chanel) / 8 + 1); 
                    var value = Device.inSrcs.FirstOrDefault(o => o.Key.Contains("AES_") && o.Value.Channel == channelIndex).Value;
                // Index 0 fills AES_A and index 1 fills AES_B; any other index sets neither, but
                // AESChannelIndex is still set.
                switch (value.Index)
                {
                    case 0:
                            AES_A = value.Channel.ToString();
                        break;
                    case 1:
                            AES_B = value.Channel.ToString();
                        break;
                    default:
                        break;
                }
                AESChannelIndex = value.Chan;

                }
            }
            // Only the two index values are bound; Analog, AES_A and AES_B are set but not bound.
            CreateProperty("AnalogChannelIndex");
            CreateProperty("AESChannelIndex");
        }
        #endregion
    }
}
