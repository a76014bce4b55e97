/*
 * Checks FirGenerate.Firwin designs by their taps and by their magnitude response at single
 * frequencies. The response is computed here from the taps, using FirGenerate.SampleRate.
 */
using System;
using System.Linq;
using AppHelper.Algorithm;
using Xunit;

namespace Mconsole.Tests.Algorithm
{
    public class FirTests
    {
        [Fact]
        public void LowPassTapsAreSymmetricWithDcGainOne()
        {
            var taps = FirGenerate.Firwin(101, FirGenerate.LOWPASS, 2000, 0, FirGenerate.HANMMING, 0);
            Assert.Equal(101, taps.Length);
            // Symmetric taps, h[i] = h[100 − i] around the middle tap 50, give a linear-phase
            // filter. A low-pass's taps must sum to 1, which is its gain at 0 Hz.
            for (var i = 0; i < 50; i++)
                Assert.Equal(taps[i], taps[100 - i], 6);
            Assert.Equal(1, taps.Sum(), 5);
        }

        [Theory]
        [InlineData(2, 1000, 4000, 2500, 1.0, 20000, 0.0)]
        [InlineData(3, 1000, 4000, 2500, 0.0, 20000, 1.0)]
        [InlineData(1, 1000, 0, 20000, 1.0, 100, 0.0)]
        public void BandDesignsPassAndStopWhereTheyShould(int band, float fl, float fh, double passHz, double passGain, double stopHz, double stopGain)
        {
            // Each row gives one frequency where the 201-tap Kaiser design must pass with gain 1
            // and one where it must stop with gain 0, to two decimals. The rows cover the three
            // band kinds with the same 1000/4000 Hz edges.
            var taps = FirGenerate.Firwin(201, band, fl, fh, FirGenerate.KAISER, 6);
            Assert.Equal(passGain, Gain(taps, passHz), 2);
            Assert.Equal(stopGain, Gain(taps, stopHz), 2);
        }

        /// <summary>
        /// The gain is the magnitude of the sum of taps[i]·e^(−jωi), with ω = 2π·hz/SampleRate. The
        /// sign of the imaginary part does not change the magnitude. At 0 Hz, ω is 0 and the result
        /// is just the sum of the taps.
        /// </summary>
        private static double Gain(float[] taps, double hz)
        {
            var w = 2 * Math.PI * hz / FirGenerate.SampleRate;
            double re = 0, im = 0;
            for (var i = 0; i < taps.Length; i++)
            {
                re += taps[i] * Math.Cos(w * i);
                im += taps[i] * Math.Sin(w * i);
            }
            return Math.Sqrt(re * re + im * im);
        }
    }
}
