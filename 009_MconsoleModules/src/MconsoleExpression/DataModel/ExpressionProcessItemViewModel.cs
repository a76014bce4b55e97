namespace MconsoleExpression.DataModel
{
    /// <summary>
    /// Process blocks of a channel's signal flow; a tile takes its title from its block's name.
    /// </summary>
    public class ExpressionProcessItemViewModel
    {
        public enum ProcessNameCode
        {
            AFC,
            AGC,
            ANC,
            AutoMix,
            Compressor,
            DEQ,
            Delay,
            Extender,
            FIR,
            Gain,
            InputPower,
            InputSource,
            InputSourceDante,
            Limit,
            NoiseGate,
        }
    }
}
