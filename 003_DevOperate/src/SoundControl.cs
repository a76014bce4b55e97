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

        /// <summary>
        /// Sets the limiter threshold (dB) of the given channel on the device; returns the channel's
        /// limiter block, null when the device holds none.
        /// </summary>
        public ProPeakDrc SetDbLimiter(int studio, int channel, float db)
        {
            var limiter = CSysMess.GetMessForGUID(Key)?.ClipList?.Values.ElementAtOrDefault(channel);
            if (limiter?.PeakDrc != null)
                limiter.PeakDrc.Thrd = db;
            return limiter;
        }

        /// <summary>
        /// Sets the compressor threshold (dB) of the given channel of the studio's channel type on the
        /// device; returns the channel's compressor block, null when the device holds none.
        /// </summary>
        public ProRmsDrc SetDbCompressor(int studio, int channel, float db)
        {
            var comp = CSysMess.GetMessForGUID(Key)?.Get_Comp_For_Type((Enum_Channel_Type)studio)?.Values.ElementAtOrDefault(channel);
            if (comp?.RmsDrc != null)
                comp.RmsDrc.Thrd = db;
            return comp;
        }
    }
}
