using System;

namespace AppHelper.Algorithm
{
    /// <summary>
    /// The shelf and Linkwitz-Riley coefficient helpers behind DEQAlgorithm. In this class a and
    /// the Denominator fields hold the feed-forward terms, b and the Numerator fields the feedback
    /// terms, which the callers scale by b0.
    /// </summary>
    public partial class DEQAlgorithm
    {
        /// <summary>
        /// Low shelf of the audio-EQ cookbook. v is 10^(|gain|/20); a cut (negative gain) is the
        /// boost of the same size turned upside down.
        /// </summary>
        private static void OperationByLowShelfFunction(double alpha, float gain, double v, double xita, out double a0, out double a1, out double a2, out double b0, out double b1, out double b2)
        {
            var A = Math.Sqrt(v);
            var cos = Math.Cos(xita);
            var s = 2 * Math.Sqrt(A) * alpha;
            ShelfTerms(gain,
                A * ((A + 1) - (A - 1) * cos + s), 2 * A * ((A - 1) - (A + 1) * cos), A * ((A + 1) - (A - 1) * cos - s),
                (A + 1) + (A - 1) * cos + s, -2 * ((A - 1) + (A + 1) * cos), (A + 1) + (A - 1) * cos - s,
                out a0, out a1, out a2, out b0, out b1, out b2);
        }

        /// <summary>
        /// High shelf of the audio-EQ cookbook, with the same conventions as the low shelf.
        /// </summary>
        private static void OperationByHighShelfFunction(double alpha, float gain, double v, double xita, out double a0, out double a1, out double a2, out double b0, out double b1, out double b2)
        {
            var A = Math.Sqrt(v);
            var cos = Math.Cos(xita);
            var s = 2 * Math.Sqrt(A) * alpha;
            ShelfTerms(gain,
                A * ((A + 1) + (A - 1) * cos + s), -2 * A * ((A - 1) + (A + 1) * cos), A * ((A + 1) + (A - 1) * cos - s),
                (A + 1) - (A - 1) * cos + s, 2 * ((A - 1) - (A + 1) * cos), (A + 1) - (A - 1) * cos - s,
                out a0, out a1, out a2, out b0, out b1, out b2);
        }

        private static void ShelfTerms(float gain, double f0, double f1, double f2, double r0, double r1, double r2, out double a0, out double a1, out double a2, out double b0, out double b1, out double b2)
        {
            if (gain >= 0)
                (a0, a1, a2, b0, b1, b2) = (f0, f1, f2, r0, r1, r2);
            else
                (a0, a1, a2, b0, b1, b2) = (r0, r1, r2, f0, f1, f2);
        }

        /// <summary>
        /// One second-order section of a Linkwitz-Riley filter at SAMPLING_RATE: for order 2 the
        /// whole filter (Q 0.5), for higher orders the Butterworth section (Q 1/sqrt 2) that the
        /// filter runs twice. isLowPass picks low-pass or high-pass.
        /// </summary>
        private static void CalcLinkwitzRileyCoeff(float cFreq, bool isLowPass, int order, ref BiquadCoeff biquad)
        {
            var w = 2 * Math.PI * cFreq / SAMPLING_RATE;
            var alpha = Math.Sin(w) / (2 * (order <= 2 ? 0.5 : 1 / c_SQRT_2));
            var cos = Math.Cos(w);
            var b0 = 1 + alpha;
            var ff = isLowPass ? (1 - cos) / 2 : (1 + cos) / 2;
            biquad.DenominatorCoeff0 = ff / b0;
            biquad.DenominatorCoeff1 = (isLowPass ? 2 : -2) * ff / b0;
            biquad.DenominatorCoeff2 = ff / b0;
            biquad.NumeratorCoeff0 = 1;
            biquad.NumeratorCoeff1 = -2 * cos / b0;
            biquad.NumeratorCoeff2 = (1 - alpha) / b0;
        }
    }
}
