/*
 * A bindable model for a channel's RMS dynamics block that holds the device's RMS DRC, bypass and
 * channel-name objects beside the base fields; its Bypass flag is mirrored into the bypass object
 * as 1 or 0.
 */
using DevOperate;

namespace Mconsole.Modules.Models.FunctionModule
{
    public class FunctionRmsDrcModel : FunctionModelBase
    {
        private ProRmsDrc _rmsDrcValue;
        private ProBypass _bypasValue;
        private ProChanel_Name_Set _chanel_Name;

        public ProRmsDrc RmsDrcsValue
        {
            get { return _rmsDrcValue; }
            set { SetProperty(ref _rmsDrcValue, value); }
        }
        public ProBypass BypassValue
        {
            get { return _bypasValue; }
            set { SetProperty(ref _bypasValue, value); }
        }
        private bool _bypass;
        /// <summary>
        /// The block is bypassed; setting it switches the bypass block (1 bypassed, 0 not).
        /// </summary>
        public bool Bypass
        {
            get { return _bypass; }
            set
            {
                // Unlike SetProperty, this setter stores the flag and raises PropertyChanged even
                // when the value is unchanged. When BypassValue or its Bypass is null, only the
                // local flag changes, so true with no BypassValue writes nothing to the device
                // object.
                _bypass = value;
                if (BypassValue?.Bypass != null)
                    BypassValue.Bypass.BpValue = value ? 1u : 0u;
                RaisePropertyChanged();
            }
        }
        public ProChanel_Name_Set Chanel_Name
        {
            get { return _chanel_Name; }
            set { SetProperty(ref _chanel_Name, value); }
        }

        public ProChannelAMPSel ChannelAMPSel { get; set; }


    }
}
