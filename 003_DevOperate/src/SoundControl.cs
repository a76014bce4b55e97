using System;
using System.Collections.Generic;

namespace DevOperate
{
    /// <summary>
    /// The channel (its key, "In1") and channel type an amplifier panel works on, set by the panel
    /// when it opens; the panel's edits go to that channel's blocks of the current device (the one
    /// the home screen shows) and are sent to it.
    /// </summary>
    public class SoundControl
    {
        private static SoundControl _instance = new SoundControl();

        /// <summary>
        /// Sends a block under its set code on the program's device link (the link sets it, 009
        /// DevOperateRelevantMethod.SendBlock).
        /// </summary>
        public static Func<DevRelatedInfo, object, CFunIndex, bool> Send { get; set; }

        public string Key { get; private set; }
        public Enum_Channel_Type Type { get; private set; }
        /// <summary>
        /// Index of the channel edited, among the channels of Type; the panels hand it back, the
        /// block edited is the one of Key.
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
        /// Sets the noise gate threshold (dB) of the panel's channel on the current device and
        /// sends the gate.
        /// </summary>
        public void SetDbGate(int studio, int channel, float db)
        {
            var gate = CSysMess.CurMess?.NoiseGateList?.GetValueOrDefault(Key);
            if (gate?.RmsDrc == null) return;
            gate.RmsDrc.Thrd = db;
            Send?.Invoke(CSysMess.CurDevRel, gate, CFunIndex.FUN_NOISEGATE_SET);
        }

        /// <summary>
        /// Sets the limiter threshold (dB) of the panel's channel on the current device and sends
        /// the limiter.
        /// </summary>
        public void SetDbLimiter(int studio, int channel, float db)
        {
            var limiter = CSysMess.CurMess?.ClipList?.GetValueOrDefault(Key);
            if (limiter?.PeakDrc == null) return;
            limiter.PeakDrc.Thrd = db;
            Send?.Invoke(CSysMess.CurDevRel, limiter, CFunIndex.FUN_LIMITER_SET);
        }

        /// <summary>
        /// Sets the compressor threshold (dB) of the panel's channel of the studio's channel type on
        /// the current device and sends the compressor.
        /// </summary>
        public void SetDbCompressor(int studio, int channel, float db)
        {
            var comp = CSysMess.CurMess?.Get_Comp_For_Type((Enum_Channel_Type)studio)?.GetValueOrDefault(Key);
            if (comp?.RmsDrc == null) return;
            comp.RmsDrc.Thrd = db;
            Send?.Invoke(CSysMess.CurDevRel, comp, CFunIndex.FUN_COMPRESSOR_SET);
        }
    }
}
