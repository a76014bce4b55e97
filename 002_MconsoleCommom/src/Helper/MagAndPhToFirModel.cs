/*
 * Holds the arguments of one FirHelper.mathfir call: tap count, magnitude and phase arrays, window
 * type and alt.
 */
namespace Mconsole.Commom.Helper
{
    public class MagAndPhToFirModel
    {
        #region MagAndPhToFir算法参数模型
        public int Taps { get; set; }
        public double[] Magnitude { get; set; }
        public double[] Phase { get; set; }
        public int WindowType { get; set; }
        public float Alt { get; set; }
        #endregion
    }
}
