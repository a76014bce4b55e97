/*
 * Names twelve loading styles; DoubleRound comes first, so it is zero and the default.
 */
namespace Mconsole.Controls.Crl
{
  public enum EnumLoadingType
  {
    DoubleRound,
    SingleRound,
    Win10,
    Android,
    Apple,
    Cogs,
    Normal,
    Lines,
    Grids,
    Rotate,
    Block,
    PathAnimation,
  }
}
