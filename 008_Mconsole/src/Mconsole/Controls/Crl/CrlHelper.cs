namespace Mconsole.Controls.Crl
{
    public static class CrlHelper
    {
        /// <summary>
        /// Linear interpolation from a to b; t = 0 gives a, t = 1 gives b.
        /// </summary>
        public static double Lerp(double a, double b, double t)
        {
            return a + (b - a) * t;
        }
    }
}
