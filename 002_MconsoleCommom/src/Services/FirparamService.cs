/*
 * Turns stored FIR settings into ready frames for one device address without sending them.
 */
using DevOperate;
using PeltaNix.Model;
using System.Collections.Generic;
using System.Linq;

namespace Mconsole.Commom.Services
{
    /// <summary>
    /// The frames that write a channel's FIR to a device: its setting (FIRParam), then its
    /// coefficient chunks in chunk order, each addressed to the channel.
    /// </summary>
    public class FirparamService
    {
        private readonly DevRelatedInfo _devInfo;
        private readonly string _channel;
        private readonly FIRParam _firParam;
        private readonly List<FIRDataSet> _firData;

        public FirparamService(DevRelatedInfo devInfo, string channel, FIRParam firParam, List<FIRDataSet> fIRData)
        {
            _devInfo = devInfo;
            _channel = channel;
            _firParam = firParam;
            // A null chunk list gives a queue holding only the parameter frame.
            _firData = fIRData ?? new List<FIRDataSet>();
        }

        public Queue<DataFrame> WriteFirParam()
        {
            BaseMode bas = new BaseMode { ProductID = _devInfo.proid, DevAddr = _devInfo.addr };
            // The text channel wins when it parses as a byte: "3" gives 3, while "A1" or "300"
            // fall back to the channel in _firParam.
            byte channel = byte.TryParse(_channel, out byte c) ? c : _firParam.Channel;
            Queue<DataFrame> frames = new Queue<DataFrame>();
            // Cloned so that the caller's FIRParam keeps its own channel.
            FIRParam param = (FIRParam)_firParam.Clone();
            param.Channel = channel;
            frames.Enqueue(DataAnalysis.BuildFrame(bas, param, CFunIndex.FUN_FIR_PARAM_SET));
            foreach (FIRDataSet chunk in _firData.OrderBy(d => d.ChunkNo))
                frames.Enqueue(DataAnalysis.BuildFrame(bas, new FIRDataSet { PresetNo = chunk.PresetNo, Channel = channel, ChunkNo = chunk.ChunkNo, Data = chunk.Data }, CFunIndex.FUN_FIR_DATA_SET));
            return frames;
        }
    }
}
