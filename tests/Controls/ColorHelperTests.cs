using Mconsole.Model;
using Xunit;

namespace Mconsole.Tests.Controls
{
    // The color picker's H, S and L converters rest on these conversions.
    public class ColorHelperTests
    {
        [Theory]
        [InlineData(255, 128, 0, 30.118, 100, 50)]
        [InlineData(128, 255, 128, 120, 100, 75.098)]
        [InlineData(0, 0, 255, 240, 100, 50)]
        [InlineData(128, 128, 128, 0, 0, 50.196)]
        public void RGBConvertToHSL_GivesHueDegreesAndPercentages(byte r, byte g, byte b, double h, double s, double l)
        {
            var hsl = ColorHelper.RGBConvertToHSL(r, g, b);

            Assert.Equal(h, hsl.H, 2);
            Assert.Equal(s, hsl.S, 2);
            Assert.Equal(l, hsl.L, 2);
        }

        [Fact]
        public void HSLConvertToRGB_ReturnsTheSameColor()
        {
            for (int r = 0; r < 256; r += 15)
                for (int g = 0; g < 256; g += 17)
                    for (int b = 0; b < 256; b += 51)
                    {
                        var hsl = ColorHelper.RGBConvertToHSL((byte)r, (byte)g, (byte)b);
                        var rgb = ColorHelper.HSLConvertToRGB(hsl.H, hsl.S, hsl.L);
                        Assert.Equal(new[] { (byte)r, (byte)g, (byte)b }, rgb);
                    }
        }
    }
}
