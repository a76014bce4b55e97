/*
 * Value type of four public doubles with no range checks; a default instance has every field zero.
 */
namespace Mconsole.Controls.Crl
{
  public struct HSL
  {
    public double A;

    public double H;

    public double L;

    public double S;
  }
}
