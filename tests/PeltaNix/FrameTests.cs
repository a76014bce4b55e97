/*
 * Checks DataAnalysis framing. A built frame starts with the frame header and carries a count at
 * offset 12. The count plus each 32-bit word from offset 16 sums to zero, and the frame's head and
 * payload parse back. The serial receiver's integrity check accepts that frame and refuses it once
 * a payload bit flips. A payload of two limit records restores as two records.
 */
using DevOperate;
using PeltaNix;
using PeltaNix.Model;
using System;
using Xunit;

namespace Mconsole.Tests.PeltaNix
{
    /// <summary>
    /// Frames as DataAnalysis builds and reads them, checked as the link's receivers check them.
    /// </summary>
    public class FrameTests
    {
        static DataFrame SetFrame()
        {
            // These head values are read back from the frame in the first test.
            BaseMode bas = new BaseMode { ProductID = 0x00A10001, DevAddr = 7 };
            AMPProtect protect = new AMPProtect { OnOff = 1, Unused1 = 2, Unused2 = 3, Unused3 = 4 };
            return DataAnalysis.BuildFrame(bas, protect, CFunIndex.AMP_PROTECT);
        }

        [Fact]
        public void BuiltFrameSumsToZeroAndParsesBack()
        {
            byte[] frame = SetFrame().Data;
            Assert.Equal(DataAnalysis.frameHeader_uint, BitConverter.ToUInt32(frame, 0));
            uint count = BitConverter.ToUInt32(frame, 12);
            Assert.Equal(1u, count);
            // The sum starts from the count and wraps as unsigned 32-bit, so a valid frame's words
            // from offset 16 bring it back to 0.
            uint sum = count;
            for (int i = 16; i < frame.Length; i += 4)
                sum += BitConverter.ToUInt32(frame, i);
            Assert.Equal(0u, sum);

            BaseMode head = new BaseMode();
            ushort index = 0;
            // GetBaseMode reads the head from index 0, passed by ref.
            DataAnalysis.GetBaseMode(head, ref index, frame, false);
            Assert.Equal(0x00A10001u, head.ProductID);
            Assert.Equal(7, head.DevAddr);
            Assert.Equal(CFunIndex.AMP_PROTECT, head.FunIndex);
            AMPProtect back = new AMPProtect();
            // The payload starts at offset 16, right after the head words.
            DataAnalysis.RestoreObject(back, frame, 16, false);
            Assert.Equal(new byte[] { 1, 2, 3, 4 }, new[] { back.OnOff, back.Unused1, back.Unused2, back.Unused3 });
        }

        [Fact]
        public void ReceiverRejectsBadChecksum()
        {
            byte[] frame = SetFrame().Data;
            SerialPortHelper serial = new SerialPortHelper("COM1", 115200, 8);
            Assert.True(serial.IsFrameIntegrity(frame, 1));
            // Byte 17 is the payload's second byte; one flipped bit breaks the zero sum.
            frame[17] ^= 0x40;
            Assert.False(serial.IsFrameIntegrity(frame, 1));
        }

        [Fact]
        public void AmpLimitRecordsAreRestoredOneByOne()
        {
            AMP_V_I_P_Upper first = new AMP_V_I_P_Upper { Workmode = 1, OutMode = 2, Power_Upper = 100f };
            AMP_V_I_P_Upper second = new AMP_V_I_P_Upper { Workmode = 3, OutMode = 4, Power_Upper = 250f };
            // The two records are laid at offsets 0 and 20 of a 40-byte payload.
            byte[] payload = new byte[40];
            global::AppHelper.ByteSerializeHelper.ObjectToByte(first).CopyTo(payload, 0);
            global::AppHelper.ByteSerializeHelper.ObjectToByte(second).CopyTo(payload, 20);
            DataFrame reply = DataAnalysis.BuildFrame(new BaseMode(), payload, CFunIndex.FUN_DEV_MODE_LIST);

            var records = new System.Collections.Generic.List<AMP_V_I_P_Upper>();
            // Records are read from the whole frame from index 0 and appended to the list.
            DataAnalysis.RestoreAMP_V_I_P(records, reply.Data, 0, false);

            Assert.Equal(2, records.Count);
            Assert.Equal(4, records[1].OutMode);
            Assert.Equal(250f, records[1].Power_Upper);
        }
    }
}
