using AppHelper.Algorithm;
using Xunit;

namespace Mconsole.Tests.Algorithm
{
    public class Eq2FirTests
    {
        private static readonly double[] Flat = { 1, 0, 0, 0, 0 };

        [Theory]
        // A two-tap average section gives its own taps back.
        [InlineData(new[] { 0.5, 0.5, 0, 0, 0 }, new[] { 0.5, 0.5, 0 })]
        // One pole at 0.5 (a1 = -0.5) decays by half each tap.
        [InlineData(new[] { 1.0, 0, 0, -0.5, 0 }, new[] { 1.0, 0.5, 0.25 })]
        public void SectionsTurnIntoTheirImpulseResponse(double[] section, double[] expected)
        {
            var fir = EQ2FirOpr.EqToFir(new[] { section, Flat, Flat, Flat });
            Assert.Equal(1024, fir.Length);
            Assert.Equal(0, fir[510], 3);
            for (var i = 0; i < 3; i++)
                Assert.Equal(expected[i], fir[511 + i], 3);
            Assert.Equal(0, fir[0], 6);
        }
    }
}
