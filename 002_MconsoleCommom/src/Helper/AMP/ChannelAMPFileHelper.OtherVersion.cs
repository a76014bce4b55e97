/*
 * Static methods that take device info, channel AMP lists and a path, none of which reads or
 * writes anything: both exports return false, ChannelAMPDataImport_V2 returns null, and
 * SenseIsEnable returns 0.
 */
using System.Collections.Generic;
using System.Windows;
using System.Xml.Serialization;
using DevOperat;
using DevOperate;
using System.Dynamic;
using Mconsole.Commom.Services;
using Mconsole.Commom.Interface;

namespace Mconsole.Commom.Helper.AMP
{
    public class ChannelAMPFileHelper
    {
        /// ChannelAMPDataExport_V2改为该协议通道输出方式后，该接口将废弃
        public static bool ChannelAMPDataExport(DevRelatedInfo devRelated, List<ChanAMPInfo> ampData,string path)
        {
            return false;
        }

        public static bool ChannelAMPDataExport_V2(DevRelatedInfo devRelated, List<ChanAMPInfo> ampData, string path)
        {
            return false;
        }
        /// <summary>
        /// Leaves ampModel unchanged, and nothing is read from path.
        /// </summary>
        public static void ChannelAMPDataImport(DevRelatedInfo devRelated, List<ChanAMPInfo> ampModel, string path)
        {
        }
        public static List<ChanAMPInfo> ChannelAMPDataImport_V2(DevRelatedInfo devRelated, string path)
        {
            return null;
        }
         /// <summary>
         /// Private helper, having no access modifier, that returns 0 for any value and index;
         /// NewImpedance likewise leaves param unchanged.
         /// </summary>
         static byte SenseIsEnable(dynamic value, int index)
        {
            return 0;
        }

         static void NewImpedance(ChanImpedanceParam param, dynamic power,float impedance,bool IsFixedImpedance, dynamic isSelected)
        {
        }

    }
}
