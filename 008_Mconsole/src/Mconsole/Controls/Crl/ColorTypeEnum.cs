/*
 * Names three color notations; RGB comes first, so it is zero and the default.
 */
namespace Mconsole.Controls.Crl
{
  public enum ColorTypeEnum
  {
    RGB,
    HSL,
    HEX,
  }
}
