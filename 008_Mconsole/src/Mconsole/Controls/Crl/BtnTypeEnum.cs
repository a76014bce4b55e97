/*
 * Names the button kinds as constants; None comes first, so it is zero and the default value.
 */
namespace Mconsole.Controls.Crl
{
  public enum BtnTypeEnum
  {
    None,
    Home,
    FIF,
    AFC_ANC_AEC,
    Input,
    Output,
    NewFIR,
    PEQ,
    NoiseGate,
    AFC,
    ANC,
    AEC,
    AGC,
    Delay,
    MatrixMix,
    AutoMix,
    Limit,
    Comp,
    Source,
    Extender,
    Speaker,
    PEQB,
    DEQ,
    TrapezoidLeft,
  }
}
