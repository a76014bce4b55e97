using DevOperate;
using Mconsole.Commom.Helper;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Mconsole.Services
{
    /// <summary>
    /// A channel's settings copied to another channel (of the same or another device), and frames
    /// built elsewhere, on the device's link.
    /// </summary>
    public partial class DevOperateRelevantMethod
    {
        /// <summary>Set code of each module (as the device files name it) a channel copy writes.</summary>
        private static readonly Dictionary<string, CFunIndex> CopySetCodes = new Dictionary<string, CFunIndex>
        {
            ["Gain"] = CFunIndex.FUN_GAIN_SET, ["Delay"] = CFunIndex.FUN_DELAY_SET, ["PEQ"] = CFunIndex.FUN_PEQ_SET,
            ["HPF"] = CFunIndex.FUN_HLPF_SET, ["LPF"] = CFunIndex.FUN_HLPF_SET, ["EQBypass"] = CFunIndex.FUN_EQ_BYPASS_SET,
            ["Compressor"] = CFunIndex.FUN_COMPRESSOR_SET, ["DEQ"] = CFunIndex.FUN_DEQ_SET, ["NoiseGate"] = CFunIndex.FUN_NOISEGATE_SET,
            ["Limiter"] = CFunIndex.FUN_LIMITER_SET, ["Extender"] = CFunIndex.FUN_EXTENDER_SET, ["AGC"] = CFunIndex.FUN_AGC_SET,
        };

        /// <summary>
        /// Copies the values of each module of the source channel into the target channel (each
        /// block keeping the target's module address), and queues each block on the target
        /// device's link. Returns the number of blocks written.
        /// </summary>
        public int CopyChannel(DevRelatedInfo targetRel, DevMess source, DevMess target, IEnumerable<string> modules, DevChannel from, DevChannel to)
        {
            int written = 0;
            foreach (string module in modules)
            {
                IDictionary src = DevHelper.ModuleList(source, module, from.ChannelTypeName, from.Channel, out string fromKey);
                IDictionary dst = DevHelper.ModuleList(target, module, to.ChannelTypeName, to.Channel, out string toKey);
                if (!CopySetCodes.TryGetValue(module, out CFunIndex fun) || src == null || dst == null || !src.Contains(fromKey) || !dst.Contains(toKey))
                    continue;
                if (src[fromKey] is Array bands && dst[toKey] is Array targets)
                {
                    for (int i = 0; i < Math.Min(bands.Length, targets.Length); i++)
                    {
                        object band = CopyBlock(bands.GetValue(i), targets.GetValue(i));
                        targets.SetValue(band, i);
                        written += SendBlock(targetRel, band, fun) ? 1 : 0;
                    }
                    continue;
                }
                object block = CopyBlock(src[fromKey], dst[toKey]);
                dst[toKey] = block;
                written += SendBlock(targetRel, block, fun) ? 1 : 0;
            }
            return written;
        }

        /// <summary>A copy of the source block's values at the target block's address.</summary>
        private static object CopyBlock(object source, object target)
        {
            ProBase copy = (ProBase)JsonConvert.DeserializeObject(JsonConvert.SerializeObject(source), source.GetType());
            ProBase at = (ProBase)target;
            copy.DevModule = at.DevModule;
            copy.Preset = at.Preset;
            copy.Index = at.Index;
            return copy;
        }

        /// <summary>Queues frames already built on the device's link, in order.</summary>
        public bool SendFrames(DevRelatedInfo rel, IEnumerable<DataFrame> frames)
        {
            if (rel?.Ip == null || !ClientConnectCollection.TryGetValue(rel.Ip, out DevConnection link)) return false;
            foreach (DataFrame frame in frames)
                DevConn.SendFrameAdd(link.Conn._key, frame);
            return true;
        }
    }
}
