/*
 * Checks that a voltage of 2 taken to dBu with offset 3 comes back as 2, to four decimal places.
 */
using AppHelper;
using Xunit;

namespace Mconsole.Tests.AppHelper
{
    public class MathHelperTests
    {
        [Fact]
        public void AVoltageTakenToDbWithAnOffsetComesBackAsThatVoltage()
        {
            double db = MathHelper.VeltageTodBu(2f, 3f);
            Assert.Equal(2, MathHelper.dBuToVeltage((float)db, 3f), 4);
        }
    }
}
