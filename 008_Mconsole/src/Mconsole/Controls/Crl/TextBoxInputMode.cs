/*
 * Names four text box input modes; None comes first, so it is zero and the default.
 */
namespace Mconsole.Controls.Crl
{
  public enum TextBoxInputMode
  {
    None,
    DecimalInput,
    DigitInput,
    AlphanumericInput,
  }
}
