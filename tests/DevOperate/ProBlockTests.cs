/*
 * Checks a ProPower block written to bytes and read back with ByteSerializeHelper: which fields
 * travel and which do not.
 */
using AppHelper;
using DevOperate;
using Xunit;

namespace Mconsole.Tests.DevOperate
{
    public class ProBlockTests
    {
        [Fact]
        public void ProBlockSerializesToBytesAndReadsBackEqual()
        {
            // DevModule's ModuleName is set so that the test can show it is not written.
            var block = new ProPower
            {
                Preset = new Preset { Index = 2 },
                DevModule = new DevModule { Index = 0x0107, ModuleName = "not on the wire" },
            };
            block.Power.val = 1;
            var bytes = ByteSerializeHelper.ObjectToByte(block);

            // The preset index, module index and power value make 12 bytes in all. No string is
            // included.
            Assert.Equal(12, bytes.Length);
            var index = 0;
            var back = (ProPower)ByteSerializeHelper.BytesToObject(bytes, new ProPower(), ref index);
            Assert.Equal(2, back.Preset.Index);
            Assert.Equal(0x0107, back.DevModule.Index);
            // ModuleName comes back null, because it was never in the bytes.
            Assert.Null(back.DevModule.ModuleName);
            // AudioData gives the block's Power value, which was set to 1 before the write.
            Assert.Equal(1, back.AudioData().val);
        }
    }
}
