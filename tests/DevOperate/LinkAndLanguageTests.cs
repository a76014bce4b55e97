using DevOperate;
using Xunit;

namespace Mconsole.Tests.DevOperate
{
    public class LinkAndLanguageTests
    {
        [Fact]
        public void FirPeqLinkTakesOnlyWhatChangedOnTheLinkedChannel()
        {
            var old = new FirPeq { Fc = 1000, Gain = 0, Q = 1 };
            var link = new FirPeq { Fc = 2000, Gain = 0, Q = 1 };
            var mine = new FirPeq { Fc = 500, Gain = 3, Q = 2 };

            mine.CompareAndLinkObj(old, link, nameof(FirPeq.Fc));

            Assert.Equal(2000u, mine.Fc);
            Assert.Equal(3f, mine.Gain);
            Assert.Equal(2f, mine.Q);
        }
    }
}
