using System.Linq;

namespace DevOperate
{
    /// <summary>
    /// The device (its key) and channel type an amplifier panel works on, set by the panel when it
    /// opens; the panel's edits go to that device's models.
    /// </summary>
    public class SoundControl
    {
        private static SoundControl _instance = new SoundControl();

        public string Key { get; private set; }
        public Enum_Channel_Type Type { get; private set; }
        /// <summary>
        /// Index of the channel edited, among the channels of Type.
        /// </summary>
        public int Channel { get; set; }

        public static void SetInstance(string key, Enum_Channel_Type type)
        {
            _instance = new SoundControl { Key = key, Type = type };
        }

        public static SoundControl Instance()
        {
            return _instance;
        }

        public Enum_Channel_Type GetStudio()
        {
            return Type;
        }

        public int GetChannel()
        {
            return Channel;
        }

        /// <summary>
        /// Sets the noise gate threshold (dB) of the given channel on the device.
        /// </summary>
        public void SetDbGate(int studio, int channel, float db)
        {
            var gate = CSysMess.GetMessForGUID(Key)?.NoiseGateList?.Values.ElementAtOrDefault(channel);
            if (gate?.RmsDrc != null)
                gate.RmsDrc.Thrd = db;
        }
    }
}
