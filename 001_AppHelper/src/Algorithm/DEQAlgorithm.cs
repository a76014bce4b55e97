/*
 * Computes filter coefficients and gain curves for parameter records, and a magnitude and phase
 * curve for display. DEQSet fills a record, and DEQBiuadCalc then picks one of the four CalcGain
 * methods from that record's effect type. Each CalcGain method maps the same 24 fixed levels
 * through a threshold and ratio rule and clamps the result. The static coefficient methods turn a
 * frequency, gain and Q into a BiquadCoeff at SAMPLING_RATE. FilterCurve evaluates two coefficient
 * sets with BiquadFreqz and combines them with BiquadMultiplySum. It then overwrites parts of the
 * magnitude from point data, scaled by maxValue and minValue when both are set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace AppHelper.Algorithm
{
    public partial class DEQAlgorithm
    {
        /// <summary>
        /// The coefficient formulas turn a frequency in Hz into an angle per sample as
        /// 2π·f/SAMPLING_RATE; for example, 1000 Hz gives about 0.1309 radians.
        /// </summary>
        public const int SAMPLING_RATE = 48000;
        public const float c_PI = 3.1415927f;
        public const float c_LOG_10 = 2.3025851f;
        public const float c_SQRT_2 = 1.4142135f;
        /// <summary>
        /// Sizes both DEQbiquadCoeff and DeqParam, so an index that is valid in one array is valid
        /// in the other.
        /// </summary>
        public const int CoefficientCount = 1141;
        public const int BIQUAD_NUM_IN_ONE_DEQ = 1;
        public const int DEQ_SIZE_IN_ONE_INPUT_CHN = 3;
        public const int BIQUAD_SOFT_COEFFS_NUM = 5;
        public const int EFFECT_MAX = 12;
        public const int EFFECT_MIN = -12;

        /// <summary>
        /// FilterCurve uses the average of these two as its scale only when both are non-zero;
        /// while either keeps its default of 0, the fixed scale of 40 applies.
        /// </summary>
        public double maxValue;
        public double minValue;

        public const double M_PI = 3.1415926535898;
        public const int biquad_order = 2;
        public int maxdeqthrd = DRC_EQ_PORT.Utilities.DecibelConversion.dB2u(4);
        public int mindeqthrd = DRC_EQ_PORT.Utilities.DecibelConversion.dB2u(-4);
        private BiquadCoeff[] DEQbiquadCoeff = new BiquadCoeff[CoefficientCount];
        /// <summary>
        /// The elements are structs, so they start zeroed: Threshold 0, effectType
        /// DEQ_EFFECT_TYPE_OVER_THRD_BOOST, eqType EQ_TYPE_PEQ and isBypass false, until DEQSet
        /// writes them.
        /// </summary>
        public DeqParameters[] DeqParam = new DeqParameters[CoefficientCount];

        public float[] x_dBu;

        /// <summary>
        /// For each of the 24 levels in b, the amount by which the level exceeds Threshold is
        /// scaled by (1/Ratio − 1) and capped at MaxEffect; levels at or below Threshold give 0.
        /// Example: Threshold 2, Ratio 2, MaxEffect 12 and b[12] = 3.0156 give 1.0156 × (−0.5) =
        /// −0.5078. Ratio 0 makes 1/Ratio infinite, so each product is Infinity or NaN; both fail
        /// the comparison, and every y becomes MaxEffect. Results go only to y, which must hold at
        /// least 24 entries.
        /// </summary>
        public void CalcGainBoostAbove(float Threshold, float Ratio, float MaxEffect, ref float[] x, ref float[] y)
        {
            var a = new float[24];
            // The same 24 levels appear in all four CalcGain methods, so the four curves share one
            // grid only while the tables are changed together.
            var b = new float[]{
                0.0000f,
                0.2510f,
                0.5020f,
                0.7529f,
                1.0039f,
                1.2549f,
                1.5059f,
                1.7569f,
                2.0110f,
                2.2625f,
                2.5135f,
                2.7645f,
                3.0156f,
                3.2666f,
                3.5176f,
                3.7686f,
                4.0196f,
                4.2706f,
                4.5216f,
                4.7725f,
                5.0235f,
                5.2745f,
                5.5255f,
                6.0275f
            };

            for (var i = 0; i < 24; i++)
            {
                a[i] = (1.0f / Ratio - 1.0f) * (b[i] - Threshold > 0 ? b[i] - Threshold : 0);
                // Only an upper cap is applied: negative results of any size pass through
                // unchanged.
                y[i] = a[i] < MaxEffect ? a[i] : MaxEffect;
            }
        }

        /// <summary>
        /// Levels below Threshold give (Ratio − 1) × (b − Threshold), which is negative when Ratio
        /// &gt; 1; levels at or above Threshold give 0. Each result is floored at gMin. Example:
        /// Threshold 3, Ratio 2 and b[4] = 1.0039 give 1 × (−1.9961) = −1.9961, which is kept
        /// unless gMin is higher.
        /// </summary>
        public void CalcGainCutAbove(float Threshold, float Ratio, float MaxEffect, ref float[] x, ref float[] y)
        {
            // The floor is minus the magnitude of MaxEffect, so 5 and −5 both give −5.
            var gMin = MaxEffect <= 0.0f ? MaxEffect : -MaxEffect;
            var a = new float[24];
            var b = new float[]{
                0.0000f,
                0.2510f,
                0.5020f,
                0.7529f,
                1.0039f,
                1.2549f,
                1.5059f,
                1.7569f,
                2.0110f,
                2.2625f,
                2.5135f,
                2.7645f,
                3.0156f,
                3.2666f,
                3.5176f,
                3.7686f,
                4.0196f,
                4.2706f,
                4.5216f,
                4.7725f,
                5.0235f,
                5.2745f,
                5.5255f,
                6.0275f
            };

            for (var i = 0; i < 24; i++)
            {
                a[i] = (Ratio - 1.0f) * (b[i] - Threshold < 0.0f ? b[i] - Threshold : 0.0f);
                y[i] = a[i] > gMin ? a[i] : gMin;
            }
        }

        /// <summary>
        /// Levels below Threshold give (Threshold − b) × (1/Ratio − 1), other levels give 0, and
        /// each result is capped at MaxEffect. Example: Threshold 2, Ratio 4 and b[0] = 0 give 2 ×
        /// (−0.75) = −1.5.
        /// </summary>
        public void CalcGainBoostBelow(float Threshold, float Ratio, float MaxEffect, ref float[] x, ref float[] y)
        {
            var a = new float[24];
            var b = new float[]{
                0.0000f,
                0.2510f,
                0.5020f,
                0.7529f,
                1.0039f,
                1.2549f,
                1.5059f,
                1.7569f,
                2.0110f,
                2.2625f,
                2.5135f,
                2.7645f,
                3.0156f,
                3.2666f,
                3.5176f,
                3.7686f,
                4.0196f,
                4.2706f,
                4.5216f,
                4.7725f,
                5.0235f,
                5.2745f,
                5.5255f,
                6.0275f
            };

            for (var i = 0; i < 24; i++)
            {
                a[i] = (1.0f / Ratio - 1.0f) * (b[i] - Threshold < 0.0f ? Threshold - b[i] : 0.0f);

                y[i] = a[i] < MaxEffect ? a[i] : MaxEffect;
            }
        }

        /// <summary>
        /// Levels above Threshold give (Ratio − 1) × (Threshold − b), other levels give 0, and each
        /// result is floored at minus the magnitude of MaxEffect. Example: Threshold 5, Ratio 3 and
        /// b[23] = 6.0275 give 2 × (−1.0275) = −2.055; a MaxEffect of 2 would raise that to −2.
        /// </summary>
        public void CalcGainCutBelow(float Threshold, float Ratio, float MaxEffect, ref float[] x, ref float[] y)
        {
            var gMin = MaxEffect <= 0.0f ? MaxEffect : -MaxEffect;
            var a = new float[24];
            var b = new float[]{
                0.0000f,
                0.2510f,
                0.5020f,
                0.7529f,
                1.0039f,
                1.2549f,
                1.5059f,
                1.7569f,
                2.0110f,
                2.2625f,
                2.5135f,
                2.7645f,
                3.0156f,
                3.2666f,
                3.5176f,
                3.7686f,
                4.0196f,
                4.2706f,
                4.5216f,
                4.7725f,
                5.0235f,
                5.2745f,
                5.5255f,
                6.0275f
            };

            for (var i = 0; i < 24; i++)
            {
                a[i] = (Ratio - 1.0f) * (b[i] - Threshold > 0.0f ? Threshold - b[i] : 0.0f);
                y[i] = a[i] > gMin ? a[i] : gMin;
            }
        }

        /// <summary>
        /// Builds the coefficients from z1 = e^(−2πf/fs), w = 2·cos(2π(f/Q)/fs) and x =
        /// 10^(gain/40). The five y terms are divided by sumpara, DenominatorCoeff2 is set to 1,
        /// and the other five fields get the scaled terms. Example: gain 6 gives x ≈ 1.4125 and x2
        /// = 2x/(1 − x²) ≈ −2.84. Only the fields of biquad are written, and no instance state is
        /// read.
        /// </summary>
        public static void CalcPeakfilterCoeff(float cFreq, float gain, float Q, ref BiquadCoeff biquad)
        {
            var z1 = Math.Exp(-2 * Math.PI * cFreq / SAMPLING_RATE);
            var w = 2 * Math.Cos(2 * Math.PI * cFreq / Q / SAMPLING_RATE);

            var xtmp = Math.Pow(10, gain / 40.0);

            // At a gain of 0, x is 1 and x2 would divide by zero. Any x within 0.0001 of 1, which
            // is a gain within about ±0.0017, is replaced by 0.9999 so the terms stay finite.
            if (Math.Abs(xtmp - 1) < 0.0001) xtmp = 1 - 0.0001;

            var x2 = 2 * xtmp / (1 - xtmp * xtmp);

            var y1 = 1 / ((1 + Math.Sqrt(1 + 1 / (x2 * x2))) * (1 - w + z1));

            var y2 = (1 - z1) * (1 + w) * y1;
            var y3 = (w + z1) * (1 - z1) * y1;
            var y4 = (w * z1 - (1 + z1 * z1)) * (1 - z1) * y1;
            var y5 = z1 * z1 * (1 - z1) * y1;
            var sumpara = (1 + y4 + y5) / y2;


            biquad.NumeratorCoeff0 = (float)(1 / sumpara);
            biquad.NumeratorCoeff1 = (float)(y3 / sumpara);
            biquad.NumeratorCoeff2 = (float)(y4 / sumpara);
            biquad.DenominatorCoeff0 = (float)(y5 / sumpara);
            biquad.DenominatorCoeff1 = (float)(y2 / sumpara);
            biquad.DenominatorCoeff2 = 1;
        }

        /// <summary>
        /// v uses the magnitude of gain, while the signed gain goes to OperationByLowShelfFunction
        /// along with ω = 2πf/fs and alpha = sin ω/(2Q). Example: 1000 Hz and Q 0.707 give ω ≈
        /// 0.1309 and alpha ≈ 0.0923. All results are divided by b0, and the b terms go to the
        /// numerator fields, so NumeratorCoeff0 is fixed at 1; a b0 of 0 makes the others infinite
        /// or NaN.
        /// </summary>
        public static void CalcLowShelfFilterCoeff(float cFreq, float gain, float Q, ref BiquadCoeff biquad)
        {
            var v = Math.Pow(10.0, Math.Abs(gain) / 20.0);
            var xita = 2 * Math.PI * cFreq / SAMPLING_RATE;
            var alpha = 0.5 * Math.Sin(xita) / Q;

            OperationByLowShelfFunction(alpha, gain, v, xita, out var a0, out var a1, out var a2, out var b0, out var b1, out var b2);

            biquad.DenominatorCoeff0 = (float)(a0 / b0);
            biquad.DenominatorCoeff1 = (float)(a1 / b0);
            biquad.DenominatorCoeff2 = (float)(a2 / b0);
            // b1 and b2 are rounded to float before they are stored, like the denominator values
            // above, so these double fields carry only single precision.
            b1 = (float)(b1 / b0);
            b2 = (float)(b2 / b0);
            biquad.NumeratorCoeff0 = 1;
            biquad.NumeratorCoeff1 = b1;
            biquad.NumeratorCoeff2 = b2;
        }

        /// <summary>
        /// Follows the same steps as the low-shelf method, with OperationByHighShelfFunction
        /// producing the six raw terms; the numerator is again normalised so that NumeratorCoeff0
        /// is 1.
        /// </summary>
        public static void CalcHighShelfFilterCoeff(float cFreq, float gain, float Q, ref BiquadCoeff biquad)
        {
            var v = Math.Pow(10, Math.Abs(gain) / 20);
            var xita = 2 * Math.PI * cFreq / SAMPLING_RATE;
            var alpha = 0.5 * Math.Sin(xita) / Q;

            OperationByHighShelfFunction(alpha, gain, v, xita, out var a0, out var a1, out var a2, out var b0, out var b1, out var b2);

            biquad.DenominatorCoeff0 = (float)(a0 / b0);
            biquad.DenominatorCoeff1 = (float)(a1 / b0);
            biquad.DenominatorCoeff2 = (float)(a2 / b0);
            b1 = (float)(b1 / b0);
            b2 = (float)(b2 / b0);

            biquad.NumeratorCoeff0 = 1;
            biquad.NumeratorCoeff1 = b1;
            biquad.NumeratorCoeff2 = b2;
        }

        /// <summary>
        /// Fills y from the CalcGain method that matches the record's effect type. The attenuation
        /// cases pass effectMin + 24 as the limit, and the cut methods floor at minus its
        /// magnitude: effectMin −12 gives 12 and a floor of −12, while effectMin 6 gives 30 and a
        /// floor of −30. Any other effect value leaves y as it was. pDeq is a struct passed by
        /// value, so this call cannot change the stored record.
        /// </summary>
        public void DEQBiuadCalc(DeqParameters pDeq, ref float[] x, ref float[] y, ref BiquadCoeff biquad)
        {
            switch (pDeq.effectType)
            {
                case DeqEffectType.DEQ_EFFECT_TYPE_OVER_THRD_BOOST:
                    CalcGainBoostAbove(pDeq.Threshold, pDeq.ratio, pDeq.effectMax, ref x, ref y);
                    break;

                case DeqEffectType.DEQ_EFFECT_TYPE_UNDER_THRD_BOOST:
                    CalcGainBoostBelow(pDeq.Threshold, pDeq.ratio, pDeq.effectMax, ref x, ref y);
                    break;

                case DeqEffectType.DEQ_EFFECT_TYPE_OVER_THRD_ATTENUATION:
                    CalcGainCutAbove(pDeq.Threshold, pDeq.ratio, pDeq.effectMin + 24, ref x, ref y);
                    break;

                case DeqEffectType.DEQ_EFFECT_TYPE_UNDER_THRD_ATTENUATION:
                    CalcGainCutBelow(pDeq.Threshold, pDeq.ratio, pDeq.effectMin + 24, ref x, ref y);
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Writes into the caller's record through ref. freq changes only for the peaking and the
        /// two shelf types, so other types keep their previous freq; the line further down writes Q
        /// for every type. effectMin is set equal to effectMax, so for attenuation DEQBiuadCalc
        /// uses effectMax + 24 as its limit. attackCoef and decayCoef are left as they were.
        /// </summary>
        public void DEQSet(ref DeqParameters pDeq, float thrd, float effectMax, float ratio, float Q, float freq, DeqEffectType effectType, EqType eqType, bool isBypass)
        {
            switch (eqType)
            {
                case EqType.EQ_TYPE_PEQ:
                    pDeq.freq = freq;
                    pDeq.Q = Q;
                    break;
                case EqType.EQ_TYPE_LSLV:
                    pDeq.freq = freq;
                    break;
                case EqType.EQ_TYPE_HSLV:
                    pDeq.freq = freq;
                    break;
                default:
                    break;
            }

            pDeq.eqType = eqType;
            pDeq.effectType = effectType;
            pDeq.ratio = ratio;
            pDeq.effectMax = effectMax;
            pDeq.effectMin = effectMax;
            pDeq.Threshold = thrd;
            pDeq.Q = Q;

            pDeq.isBypass = isBypass;
        }

        /// <summary>
        /// For each j from 0 to pixel − 1, the angle is 2π·24000·j/pixel, and closed-form
        /// expressions in the six coefficients give temp1, temp2 and the phase. Mag[j] is
        /// 10^(20·log10(temp1/(2·temp2))), which is that ratio raised to the 20th power, so a ratio
        /// of 0 gives 0 and a negative ratio gives NaN. Mag and Phase must each hold at least pixel
        /// entries; biquad is only read.
        /// </summary>
        public void BiquadFreqz(ref BiquadCoeff biquad, ref double[] Mag, ref double[] Phase, int pixel)
        {
            var temp1 = 0.0;
            var temp2 = 0.0;
            var temp = 0.0;

            for (var j = 0; j < pixel; ++j)
            {
                temp = (2 * Math.PI * 24000 * (j)) / pixel;
                temp1 = ((biquad.DenominatorCoeff0 * biquad.DenominatorCoeff0 - biquad.DenominatorCoeff1 * biquad.DenominatorCoeff1 + 2 * biquad.DenominatorCoeff0 * biquad.DenominatorCoeff2 + biquad.DenominatorCoeff2 * biquad.DenominatorCoeff2 + 4 * biquad.DenominatorCoeff0 * biquad.DenominatorCoeff2 * Math.Cos(2 * temp) + 2 * (biquad.DenominatorCoeff0 + biquad.DenominatorCoeff2) * (biquad.DenominatorCoeff1 + biquad.DenominatorCoeff2) * Math.Cos(temp) + 2 * biquad.DenominatorCoeff1 * (biquad.DenominatorCoeff0 + biquad.DenominatorCoeff2) * Math.Cos(temp)));
                temp2 = ((1 + (biquad.NumeratorCoeff1 * biquad.NumeratorCoeff1) - (biquad.NumeratorCoeff2 * biquad.NumeratorCoeff2) + 2 * (biquad.NumeratorCoeff2 + 2 * biquad.NumeratorCoeff0 * biquad.NumeratorCoeff2) * Math.Cos(2 * temp) + 2 * (biquad.NumeratorCoeff1 + biquad.NumeratorCoeff1 * biquad.NumeratorCoeff2) * Math.Cos(temp) + 2 * (biquad.NumeratorCoeff2 + biquad.NumeratorCoeff0 + biquad.NumeratorCoeff1 * biquad.NumeratorCoeff0) * (biquad.NumeratorCoeff1 + biquad.NumeratorCoeff2) * Math.Cos(temp)));
                Mag[j] = Math.Pow(10, Math.Log10(((temp1 / temp2) / 2)) * 1 * 20);
                Phase[j] = -Math.Atan((Math.Sin(temp) * (biquad.DenominatorCoeff1 + Math.Cos(temp) * (biquad.DenominatorCoeff0 + biquad.DenominatorCoeff2)) - Math.Cos(temp) * (biquad.DenominatorCoeff2 - biquad.DenominatorCoeff0) - (biquad.DenominatorCoeff0 - biquad.DenominatorCoeff2)) / (-Math.Sin(temp) * (1 + biquad.NumeratorCoeff1 * Math.Cos(temp) + biquad.NumeratorCoeff2 * Math.Cos(2 * temp)) + (1 + Math.Cos(2 * temp)) * Math.Cos(temp) * (biquad.NumeratorCoeff1 * Math.Cos(temp) + biquad.NumeratorCoeff2 * Math.Cos(2 * temp)) + (1 - Math.Cos(2 * temp)) * (biquad.NumeratorCoeff1 * Math.Cos(temp) + biquad.NumeratorCoeff2 * Math.Cos(2 * temp)) + (1 + Math.Cos(2 * temp)) * Math.Cos(temp) + (1 - Math.Cos(2 * temp)) * (1 + biquad.NumeratorCoeff1 * Math.Cos(temp) + biquad.NumeratorCoeff2 * Math.Cos(2 * temp))));
            }
        }

        /// <summary>
        /// Combines two responses in place over the first pixel entries: each output magnitude is
        /// multiplied by the input magnitude, and each output phase is increased by the input
        /// phase.
        /// </summary>
        public static void BiquadMultiplySum(ref double[] OutFilter_Mag, ref double[] OutFilter_Phase, ref double[] InFilter_Mag, ref double[] InFilter_Phase, int pixel)
        {
            for (var j = 0; j < pixel; ++j)
            {
                OutFilter_Mag[j] = OutFilter_Mag[j] * InFilter_Mag[j];
                OutFilter_Phase[j] = OutFilter_Phase[j] + InFilter_Phase[j];
            }
        }

        /// <summary>
        /// points must have the keys 0 to pixel − 1, because points[i] throws KeyNotFoundException
        /// for a missing key. The incoming contents of Mag and Phase are replaced by the second
        /// response and then combined with the first. After that, wherever the positive-Y flag
        /// changes between neighbouring entries, a straight line in log–log space through those two
        /// points replaces Mag over a band of indices.
        /// </summary>
        public void FilterCurve(ref double[] Mag, ref double[] Phase, Dictionary<int, List<Point>> points, int pixel)
        {
            var MagTemp = new double[pixel];
            var PhaseTemp = new double[pixel];
            var biquad = new BiquadCoeff();
            var filterflags = new bool[pixel];

            for (var i = 0; i < pixel; i++)
            {
                // A key is flagged when any of its points has a positive Y; the flags decide where
                // the overwrite further down happens.
                filterflags[i] = points[i].Any(p => p.Y > 0);
            }

            // 正半轴
            switch (1)
            {
                case 1:
                    CalcLinkwitzRileyCoeff(4200, true, 4, ref biquad);
                    // The first response goes to MagTemp and PhaseTemp. The multiply step then
                    // combines it with the second response.
                    BiquadFreqz(ref biquad, ref MagTemp, ref PhaseTemp, pixel);
                    break;
            }

            // 负半轴
            switch (1)
            {
                case 1:
                    // This second set is written straight into Mag and Phase, so anything the
                    // caller put there is lost.
                    CalcLinkwitzRileyCoeff(6300, false, 4, ref biquad);
                    BiquadFreqz(ref biquad, ref Mag, ref Phase, pixel);
                    break;
            }

            // 乘积
            BiquadMultiplySum(ref Mag, ref Phase, ref MagTemp, ref PhaseTemp, pixel);

            // The x values follow the dictionary's enumeration order, while filterflags is indexed
            // by key, so the two line up only when the keys were added in the order 0, 1, 2 and so
            // on. Key k maps to k/184 × 24000; for example, key 92 gives 12000.
            var xVals = points.Select(p => ((double)p.Key / (23 * 8.0) * 24000)).ToList();
            // Each y value is 24·log10(−40·S/2 + 1000)/log10(2000), where S is the summed Y of the
            // key's points and 24 comes from SAMPLING_RATE/2000. Example: S = 0 gives 24 × 3/3.301
            // ≈ 21.81, and S = 50 makes the log argument 0, so the value is −Infinity.
            var yVals = points.Select(p => ((double)SAMPLING_RATE / 2000.0 * Math.Log10((((double)p.Value.Sum(s => s.Y) / 2) * -40.0) + 1000.0) / Math.Log10(2000))).ToList();

            if (maxValue != 0.0 && minValue != 0.0)
            {
                // Uses the same formula with −(minValue + maxValue)/2 as the scale; for example,
                // minValue 20 and maxValue 60 give −40, which matches the default.
                yVals = points.Select(p => (double)((SAMPLING_RATE / 2000.0) * Math.Log10(((((double)p.Value.Sum(s => s.Y) / 2) * -((minValue + maxValue) / 2)) + 1000.0)) / Math.Log10(2000))).ToList();
            }

            double[] tempXVals = new double[xVals.Count()];
            double[] tempYVals = new double[yVals.Count()];
            int count = tempXVals.Length;

            for (int i = 0; i < count; i++)
            {
                tempXVals[i] = xVals[i];
                tempYVals[i] = yVals[i];
            }

            var xPoints = tempXVals;
            var yPoints = tempYVals;

            if (xPoints.Count() > 0)
            {
                for (var i = 0; i < xPoints.Count(); i++)
                {
                    if (i > 0 && filterflags[i] != filterflags[i - 1])
                    {
                        // slope and constant describe y = constant·x^slope through the two
                        // neighbouring points. Example: the points (1000, 10) and (2000, 20) give
                        // slope 1 and constant 0.01.
                        var slope = Math.Log10(yPoints[i] / yPoints[i - 1]) / Math.Log10(xPoints[i] / xPoints[i - 1]);
                        var constant = Math.Pow(10, Math.Log10(yPoints[i - 1]) - slope * Math.Log10(xPoints[i - 1]));

                        for (int j = 0; j < pixel; j++)
                        {
                            // Halving the logarithms compares j with square roots, so the indices
                            // from √x[i−1] to √x[i] are rewritten; for example, x values 10000 and
                            // 40000 cover j from 100 to 200. Index 0 has a logarithm of −Infinity,
                            // so it is never rewritten.
                            if (Math.Log10((double)j) >= Math.Log10(xPoints[i - 1]) / 2 && Math.Log10((double)j) <= Math.Log10(xPoints[i]) / 2)
                            {
                                Mag[j] = constant * Math.Pow((double)j, slope) / 1000.0;
                                Mag[j] = Math.Max(Mag[j], 0.0);
                            }
                        }
                    }
                }
            }
        }

        public struct IntermediumVariable
        {
            public DeqPeakFilterVariable pPeakFilter;
            public LowHighShelfFilterVariable pLowHighShelfFilter;
        }

        public struct DeqPeakFilterVariable
        {
            public double TanHalfFreq;
            public double TanHalfFreqSquared;
            public double _1_div_Q_mul_K;
        }

        public struct LowHighShelfFilterVariable
        {
            public double SinOmega;
            public double CosOmega;
            public double alpha;
        }

        /// <summary>
        /// What each field means depends on the method that filled it: the peak method stores 1 in
        /// DenominatorCoeff2, while the shelf methods store 1 in NumeratorCoeff0. The peak and
        /// shelf methods round each computed value to float before storing it.
        /// </summary>
        public struct BiquadCoeff
        {
            public double DenominatorCoeff0;
            public double DenominatorCoeff1;
            public double DenominatorCoeff2;
            public double NumeratorCoeff0;
            public double NumeratorCoeff1;
            public double NumeratorCoeff2;
        }

        /// <summary>
        /// This is a struct, so passing it by value, as DEQBiuadCalc does, works on a copy. Changes
        /// must go through ref, as in DEQSet, or be written back into DeqParam.
        /// </summary>
        public struct DeqParameters
        {
            public float Threshold;
            public float effectMax;
            public float effectMin;
            public float ratio;
            public float Q;
            public float freq;
            public float attackCoef;
            public float decayCoef;
            public DeqEffectType effectType;
            public EqType eqType;
            public bool isBypass;
            private IntermediumVariable variable;
        }

        public enum DeqEffectType
        {
            DEQ_EFFECT_TYPE_OVER_THRD_BOOST,
            DEQ_EFFECT_TYPE_UNDER_THRD_BOOST,
            DEQ_EFFECT_TYPE_OVER_THRD_ATTENUATION,
            DEQ_EFFECT_TYPE_UNDER_THRD_ATTENUATION
        }

        /// <summary>
        /// DEQSet treats only the first three values differently, by setting freq; every other
        /// value keeps the record's previous freq.
        /// </summary>
        public enum EqType
        {
            //Peaking Equalizer
            EQ_TYPE_PEQ,
            //Low Shelf Filter
            EQ_TYPE_LSLV,
            //High SHelf Filter
            EQ_TYPE_HSLV,
            //1st order All-pass Filter（Time or Phase）
            EQ_TYPE_1ORDER_AP,
            //2nd order All-pass Filter(Phase)
            EQ_TYPE_2ORDER_AP,
            //Phase Equalizer
            EQ_TYPE_PHASE,
            //Elliptic Low-pass Filter(IIR)
            EQ_TYPE_ELLIPTIC_LP,
            //Elliptic High-pass Filter(IIR)
            EQ_TYPE_ELLIPTIC_HP,
            //1st order Low-pass Filter
            EQ_TYPE_1ORDER_LP,
            //1st order High-pass Filter
            EQ_TYPE_1ORDER_HP,
            //2nd order Low-pass Filter
            EQ_TYPE_2ORDER_LP,
            //2nd order High-pass Filter
            EQ_TYPE_2ORDER_HP,
            //Butterworth Band Pass Filter
            EQ_TYPE_BP,
            //Butterworth Band Suppress Filter
            EQ_TYPE_BS,
            //Butterworth Notch Filter
            EQ_TYPE_NOTCH
        };
    }
}
