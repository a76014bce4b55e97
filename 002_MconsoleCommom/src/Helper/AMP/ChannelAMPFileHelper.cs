/*
 * Static helpers for channel gain data. The export methods return true, the import methods return
 * with no result or with null, and NewImpedance returns at once, all leaving their arguments as
 * they were. SenseIsEnable is the one member with logic: it tests one bit of a 16-bit value.
 */
using DevOperat;
using DevOperate;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Mconsole.Commom.Helper.AMP
{
    public class ChannelAMPFileHelper
    {
        /// <summary>
        /// 通道增益文件导出
        /// </summary>
        public static bool ChannelAMPDataExport(DevRelatedInfo devRelated, List<ChanAMPInfo> ampData, string path)
        {
            return true;
        }

        /// <summary>
        /// 频段f3701导出
        /// </summary>
        public static bool ChannelAMPDataExport_V2(DevRelatedInfo devRelated, List<ChanAMPInfo> ampData, string path)
        {
            return true;
        }

        /// <summary>
        /// 通道增益参数导入
        /// </summary>
        public static void ChannelAMPDataImport(DevRelatedInfo devRelated, List<ChanAMPInfo> ampModel, string path)
        {
            return;
        }

        /// <summary>
        /// 双频/多频段f3709文件导入
        /// </summary>
        public static List<ChanAMPInfo> ChannelAMPDataImport_V2(DevRelatedInfo devRelated, string path)
        {
            return null;
        }

        private static byte SenseIsEnable(object value, int index)
        {
            // For example, value 5 (binary 101) with index 2 gives 5 & 4 = 4, so 1, while index 1
            // gives 0. Convert.ToUInt16 throws OverflowException for numbers outside 0 to 65535.
            return (byte)((Convert.ToUInt16(value) & (ushort)(1 << index)) > 0 ? 1 : 0);
        }

        private static void NewImpedance(ChanImpedanceParam param, dynamic power, float impedance, bool IsFixedImpedance, dynamic isSelected)
        {
            return;
        }
    }
}
