/*
 * Enumerations used by the FIR models: which curve to show (magnitude, phase or all), the chart
 * line kinds for source, target, mirror and FIR speaker curves, the chart side (Src or Target),
 * the EQ model type, and a magnitude and phase selection.
 */
namespace Mconsole.Modules.Models.FIR
{
    public enum Enum_FIRLineType
    {
        Magnitude = 0,
        Phase = 1,
        All = 2,
    }

    public enum Enum_FIR_ChartLineType
    {
        SrcSpeakerMag = 0,
        SrcSpeakerPhase = 1,
        SpeakerMag = 2,
        SpeakerPhase = 3,
        TargetSpeakerMag = 4,
        TargetSpeakerPhase = 5,
        MirrorSpeakerMag = 6,
        MirrorSpeakerPhase = 7,
        FIRSpeakerMag = 8,
        FIRSpeakerPhase = 9,
        FIRProduce = 10,
        SrcSpeakerTargetMag = 11,
        SrcSpeakerTargePhase = 12,
    }

    public enum Enum_FIR_ChartType
    {
        Src = 0,
        Target = 1,
    }

    public enum FIR_EQModelType
    {
        HL = 0,
        EQ = 1,
    }

    public enum MagnitudeOrPhase
    {
        MagnitudeAndPhase = 0,
        Magnitude = 1,
        Phase = 2,
    }
}
