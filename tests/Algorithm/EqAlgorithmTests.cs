/*
 * Checks the EQAlgorithm equalizer and crossover curves and one DEQAlgorithm shelf against known
 * filter values. Each expected decibel figure is read from the curve that EqualizerPlot gives at
 * chosen frequencies. Plot puts the frequency list last so that every test can give it inline; the
 * count of points is always the list's length. Where no high- or low-pass is wanted, the tests
 * pass 0 as its type; otherwise they pass an approximation's enum value plus one.
 */
using System;
using System.Linq;
using AppHelper.Algorithm;
using Xunit;
using static AppHelper.Algorithm.EQAlgorithm;

namespace Mconsole.Tests.Algorithm
{
    public class EqAlgorithmTests
    {
        private static double[] Plot(tEqParam[] peqs, tHlpfParam[] hlps, int hpfType, int lpfType, params double[] hz)
        {
            return EqualizerPlot(peqs, hz, hlps, (uint)hz.Length, hpfType, lpfType);
        }

        [Fact]
        public void PeakBandReadsItsGainAtCentreAndFlatTwoDecadesAway()
        {
            // The second band is bypassed, so only the first band's 6 dB peak at 1000 Hz should
            // show. 10 Hz lies two decades below the centre, where the peak should read about 0
            // dB.
            var peqs = new[] { new tEqParam(0, 1000, 6, 1), new tEqParam(0, 1000, 12, 1) { bypass = true } };
            var db = Plot(peqs, null, 0, 0, 1000, 10);
            Assert.Equal(6, db[0], 2);
            Assert.Equal(0, db[1], 1);

            // The curve is asked for at 48000 Hz with 200 points; it must span 20 Hz to 20 kHz,
            // and its loudest point must fall near the 1000 Hz centre.
            GetFilterCurveFromHLPFandEQParam(null, peqs, 48000, 200, out var freq, out _, out var mag);
            Assert.Equal(20, freq[0], 6);
            Assert.Equal(20000, freq[199], 6);
            Assert.InRange(freq[Array.IndexOf(mag, mag.Max())], 900, 1100);
        }

        [Theory]
        [InlineData(EQAlgorithm.eEqType.EQ_TYPE_LSLV, 200, 9, 20)]
        [InlineData(EQAlgorithm.eEqType.EQ_TYPE_HSLV, 2000, -6, 20000)]
        public void ShelfReachesItsGain(EQAlgorithm.eEqType type, int freq, float gain, double far)
        {
            // Each shelf is read a decade past its corner, on the shelf side: 20 Hz for the 200 Hz
            // low shelf and 20 kHz for the 2 kHz high shelf. There the full gain should hold to
            // the nearest dB.
            var db = Plot(new[] { new tEqParam((int)type, freq, gain, 0.707f) }, null, 0, 0, far);
            Assert.Equal(gain, db[0], 0);
        }

        [Fact]
        public void SecondOrderButterworthHighPassIsMinus3dBAtCutOff()
        {
            var hlps = new[] { new tHlpfParam(HlpfPassKind.ENUM_HPF, 100, 0) };
            // A second-order Butterworth has |H|² = 1/2 at its cut-off, and 10·log10(2) ≈ 3.01 dB.
            // At 10 kHz, two decades above the 100 Hz cut-off, it should pass flat.
            var db = Plot(null, hlps, (int)HlpfApproximation.ENUM_HLPF_BW_12DB + 1, 0, 100, 10000);
            Assert.Equal(-3.01, db[0], 1);
            Assert.Equal(0, db[1], 2);
        }

        [Theory]
        [InlineData(HlpfApproximation.ENUM_HLPF_BW_6DB, 6)]
        [InlineData(HlpfApproximation.ENUM_HLPF_BW_18DB, 18)]
        [InlineData(HlpfApproximation.ENUM_HLPF_BW_48DB, 48)]
        [InlineData(HlpfApproximation.ENUM_HLPF_BL_24DB, 24)]
        [InlineData(HlpfApproximation.ENUM_HLPF_BL_36DB, 36)]
        [InlineData(HlpfApproximation.ENUM_HLPF_LW_12DB, 12)]
        [InlineData(HlpfApproximation.ENUM_HLPF_LW_36DB, 36)]
        public void CrossoverOrdersGiveTheirSlopes(HlpfApproximation type, double slope)
        {
            var hlps = new[] { new tHlpfParam(HlpfPassKind.ENUM_HPF, 2000, 0) };
            // 100 Hz and 50 Hz are one octave apart and far below the 2 kHz cut-off, so their
            // difference is the slope per octave: for a 48 dB filter, about 48. The third point
            // reads the level at the cut-off itself.
            var db = Plot(null, hlps, (int)type + 1, 0, 100, 50, 2000);
            Assert.Equal(slope, db[0] - db[1], 0);
            // Butterworth and Bessel are -3 dB at their cut-off, Linkwitz-Riley -6 dB.
            Assert.Equal(type >= HlpfApproximation.ENUM_HLPF_LW_12DB ? -6.02 : -3.01, db[2], 1);
        }

        [Fact]
        public void LowPassFilterOfTheSecondSlotCutsTheTop()
        {
            var hlps = new[] { new tHlpfParam(), new tHlpfParam(HlpfPassKind.ENUM_HPF, 1000, 0) };
            // The low-pass takes its cut-off from the second element, 1000 Hz, and 2000 Hz is one
            // octave above it. A fourth-order Butterworth is 10·log10(1 + 2^8) ≈ 24.1 dB down
            // there. The default first element, with the high-pass type 0, leaves 100 Hz flat.
            var db = Plot(null, hlps, 0, (int)HlpfApproximation.ENUM_HLPF_BW_24DB + 1, 100, 2000);
            Assert.Equal(0, db[0], 2);
            Assert.Equal(-24.1, db[1], 0);
        }

        [Theory]
        [InlineData(6f)]
        [InlineData(-6f)]
        public void DeqShelfHoldsItsGainAtDc(float gain)
        {
            var b = new DEQAlgorithm.BiquadCoeff();
            DEQAlgorithm.CalcLowShelfFilterCoeff(300, gain, 0.707f, ref b);
            // Feed-forward terms are in the Denominator fields, feedback in the Numerator fields.
            var dc = (b.DenominatorCoeff0 + b.DenominatorCoeff1 + b.DenominatorCoeff2) / (b.NumeratorCoeff0 + b.NumeratorCoeff1 + b.NumeratorCoeff2);
            Assert.Equal(gain, 20 * Math.Log10(dc), 2);
        }
    }
}
