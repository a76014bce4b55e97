/*
 * Checks that ObjectAddDict writes a Band's Gain into the dictionary under the "Bands." prefix and
 * PersetFileToObject reads it back into another Band. The check runs for both the overloads with
 * an index of 0 and those without one.
 */
using System.Collections.Generic;
using AppHelper;
using Xunit;

namespace Mconsole.Tests.AppHelper
{
    public class WebPersetHelperTests
    {
        public class Band { public int Gain { get; set; } }

        [Fact]
        public void ANestedElementIsReadBackUnderTheKeyPrefixItWasWrittenWith()
        {
            var dict = new Dictionary<string, object>();
            WebPersetHelper.ObjectAddDict(new Band { Gain = -6 }, dict, 0, "Bands.");
            var back = new Band();
            Assert.True(WebPersetHelper.PersetFileToObject(back, dict, 0, "Bands."));
            Assert.Equal(-6, back.Gain);

            // The dictionary is reused, so the second write must replace what the reader finds.
            WebPersetHelper.ObjectAddDict(new Band { Gain = 3 }, dict, "Bands.");
            Assert.True(WebPersetHelper.PersetFileToObject(back, dict, "Bands."));
            Assert.Equal(3, back.Gain);
        }
    }
}
