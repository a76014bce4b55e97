/*
 * Checks that ByteSerializeHelper turns the fixed-size CH9121_NetDataBaseModel frame into bytes
 * and back, and that Priority_Input_Param.Clone copies its settings.
 */
using AppHelper;
using DevOperate;
using Xunit;

namespace Mconsole.Tests.DevOperate
{
    public class DevArchiveTests
    {
        [Fact]
        public void CH9121FrameHasItsWireSizeAndReadsBack()
        {
            var frame = new CH9121_NetDataBaseModel { Cmd = 0x84, DataLen = 3 };

            var bytes = ByteSerializeHelper.ObjectToByte(frame);
            // The fields before Data take 16 + 1 + 6 + 6 + 1 = 30 bytes, so this writes the first
            // Data byte in the buffer.
            bytes[16 + 1 + 6 + 6 + 1] = 0xAB;
            var index = 0;
            var back = (CH9121_NetDataBaseModel)ByteSerializeHelper.BytesToObject(bytes, new CH9121_NetDataBaseModel(), ref index);

            // 30 bytes of fields plus 255 of Data gives 285. Data has a fixed length of 255
            // whatever DataLen says (here 3).
            Assert.Equal(285, bytes.Length);
            Assert.Equal(0x84, back.Cmd);
            Assert.Equal(255, back.Data.Length);
            Assert.Equal(0xAB, back.Data[0]);
        }

        [Fact]
        public void PropertyCloneCopiesTheListedPropertiesIntoANewBlock()
        {
            var source = new Priority_Input_Param { Thrd = -20, Attack = 5, Hold = 100, Release = 300 };

            // Clone must give a separate object that carries all four timing and threshold values.
            var copy = (Priority_Input_Param)source.Clone();

            Assert.NotSame(source, copy);
            Assert.Equal(new[] { -20f, 5f, 100f, 300f }, new[] { copy.Thrd, copy.Attack, copy.Hold, copy.Release });
        }
    }
}
