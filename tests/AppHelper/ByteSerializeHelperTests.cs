/*
 * Tests that ByteSerializeHelper turns objects into little-endian byte frames and reads them back,
 * moving a caller-held index past the bytes it reads. They cover a frame head with an enum
 * function code, which members get written and in what order, nested element arrays, bare char
 * arrays, and an int array that follows a count.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using AppHelper;
using DevOperate;
using Xunit;

namespace Mconsole.Tests.AppHelper
{
    public class ByteSerializeHelperTests
    {
        [Fact]
        public void FrameHeadWritesEnumFunctionCodeAsTwoBytesAndReadsItBack()
        {
            var head = new BaseModeSingle { ProductID = 0x01020304, DevAddr = 0x0506, FunIndex = CFunIndex.SET_PROTO };
            var bytes = ByteSerializeHelper.ObjectToByte(head);

            // ProductID 0x01020304 comes out low byte first as 4,3,2,1, and DevAddr 0x0506 as 6,5.
            Assert.Equal(new byte[] { 4, 3, 2, 1, 6, 5 }, bytes[..6]);
            Assert.Equal((ushort)CFunIndex.SET_PROTO, BitConverter.ToUInt16(bytes, 6));
            var index = 0;
            var back = (BaseModeSingle)ByteSerializeHelper.BytesToObject(bytes, new BaseModeSingle(), ref index);
            Assert.Equal(CFunIndex.YF_WriteSingleCaliPoint, back.FunIndex);
            // The head reads 4 + 2 + 2 = 8 bytes, so the index ends at 8.
            Assert.Equal(8, index);
            Assert.Equal(Marshal.SizeOf(new BaseMode()), ByteSerializeHelper.ObjectToByte(new BaseMode()).Length);
        }

        [Fact]
        public void OnlyByteDataMembersGoOnTheWireInTheirOrder()
        {
            var limit = new AMP_V_I_P_Upper { Index = 9, Workmode = 1, OutMode = 2, On_Off = 0x0304, Power_Upper = 1.5f };
            var bytes = ByteSerializeHelper.ObjectToByte(limit);

            Assert.Equal(20, ByteSerializeHelper.GetObjectToBytesLength(new AMP_V_I_P_Upper()));
            Assert.Equal(20, bytes.Length);
            // The first bytes are Workmode 1, OutMode 2 and On_Off 0x0304 as 4,3, so Index 9 is
            // not among them.
            Assert.Equal(new byte[] { 1, 2, 4, 3 }, bytes[..4]);
            Assert.Equal(1.5f, BitConverter.ToSingle(bytes, 16));
        }

        [Fact]
        public void LengthFixesANestedArrayAndReadingCreatesIt()
        {
            var status = new DevStatus { Dev_Type = 7, Dev = new dev_status[4] };
            for (int i = 0; i < 4; i++)
                status.Dev[i] = new dev_status { Code = (ushort)(100 + i), Online = 1 };
            var bytes = ByteSerializeHelper.ObjectToByte(status);

            // Dev_Type takes the first 4 bytes, then each of the four elements takes 4 bytes.
            Assert.Equal(4 + 4 * 4, bytes.Length);
            var index = 0;
            var back = (DevStatus)ByteSerializeHelper.BytesToObject(bytes, new DevStatus(), ref index);
            Assert.Equal(7, back.Dev_Type);
            Assert.Equal(4, back.Dev.Length);
            Assert.Equal(103, back.Dev[3].Code);
            Assert.Equal(1, back.Dev[3].Online);
        }

        [Fact]
        public void ABareScalarArrayIsItsElements()
        {
            var name = new char[24];
            "DSP".CopyTo(0, name, 0, 3);

            Assert.Equal(24, ByteSerializeHelper.GetObjectToBytesLength(name));
            var bytes = ByteSerializeHelper.ObjectToByte(name);
            Assert.Equal(24, bytes.Length);
            // 'S' at index 1 shows that each char is written as a single byte, so 24 chars give 24
            // bytes.
            Assert.Equal((byte)'S', bytes[1]);
        }

        class Counts { [Size(2), Ecal(1, 1)] public int[] Values = new int[2]; }

        [Fact]
        public void AFieldArrayOfIntsIsReadElementByElementAfterItsCount()
        {
            // The frame is a two-byte count of 2 followed by two four-byte ints.
            var bytes = new byte[] { 2, 0 }.Concat(BitConverter.GetBytes(70000)).Concat(BitConverter.GetBytes(-3)).ToArray();
            var index = 0;
            Assert.Equal(new[] { 70000, -3 }, ((Counts)ByteSerializeHelper.BytesToObject(bytes, new Counts(), ref index)).Values);
            // 2 + 4 + 4 = 10 bytes are read.
            Assert.Equal(10, index);
            index = 0;
            Assert.Equal(new[] { 70000, -3 }, ((Counts)ByteSerializeHelper.BytesToObject(bytes, new Counts(), ref index, 1)).Values);
        }
    }
}
