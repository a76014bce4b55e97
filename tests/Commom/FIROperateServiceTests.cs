/*
 * FIROperateService.WriteFirParam turns one channel's FIR setting and chunk list into DataFrames
 * for device address 1. The test checks the frame count, the chunk order and that empty input is
 * refused.
 */
using DevOperate;
using Mconsole.Commom.Interface;
using Mconsole.Commom.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Mconsole.Tests.Commom
{
    /// <summary>
    /// A channel's FIR written as frames: its setting, then its chunks in chunk order.
    /// </summary>
    public class FIROperateServiceTests
    {
        readonly IFIROperated _fir = new FIROperateService();
        readonly DevRelatedInfo _dev = new DevRelatedInfo { proid = 0x00A10001, addr = 1 };

        [Fact]
        public void SettingThenChunksInOrderAddressedToTheChannel()
        {
            // The chunks are given out of order (1 before 0), so sorting by ChunkNo can be seen in
            // the output.
            List<FIRDataSet> chunks = new List<FIRDataSet>
            {
                new FIRDataSet { ChunkNo = 1, Data = new[] { 2f } },
                new FIRDataSet { ChunkNo = 0, Data = new[] { 1f } },
            };
            DataFrame[] frames = _fir.WriteFirParam(_dev, "3", new FIRParam { Order = 2 }, chunks).ToArray();

            // The result is one setting frame plus one frame per chunk: 1 + 2 = 3.
            Assert.Equal(3, frames.Length);
            // Each chunk frame's first sample is read 8 bytes before the end of its Data. The
            // values 1 then 2 show that chunk 0 is sent first.
            Assert.Equal(new[] { 1f, 2f }, frames.Skip(1).Select(f => BitConverter.ToSingle(f.Data, f.Data.Length - 8)));
            // An empty chunk list with a default FIRParam throws. Assert.Throws matches the exact
            // type, so it must be System.Exception itself.
            Assert.Throws<Exception>(() => _fir.WriteFirParam(_dev, "3", new FIRParam(), new List<FIRDataSet>()));
        }
    }
}
