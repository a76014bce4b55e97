using System;
using System.Collections.Generic;
using DevOperate;
using AppHelper;
using PeltaNix.Model;

/// <summary>
/// Tcp通讯的数据帧封装
/// </summary>
namespace Mconsole.Commom.Communication
{
    /// <summary>
    /// 数据帧处理类
    /// </summary>
    public class FrameBuild
    {
        /// <summary>
        /// 数据帧帧头
        /// </summary>
        public static uint frameHeader_uint = 1511694757u;
        /// <summary>
        /// Static fields are initialised in the order they are written, so this line must stay
        /// below frameHeader_uint, or GetBytes would read 0. The array is built once, when the type
        /// is first used. Assigning a new value to frameHeader_uint later does not change
        /// frameHeader_byte. BitConverter uses the host byte order, so on a little-endian machine
        /// the low byte of the header comes first.
        /// </summary>
        public static byte[] frameHeader_byte = BitConverter.GetBytes(frameHeader_uint);

        #region  序列化与反序列化

        public static byte[] RawSerialize(object anything)
        {
            return DataAnalysis.RawSerialize(anything);
        }

        public static byte[] RawSerialize(object anything, int version)
        {
            return ByteSerializeHelper.ObjectToByte(anything, version);
        }
        #endregion 

        #region 封装、组包

        public static int PackageFrame(BaseMode Bas, object data, ref byte[] dOut)
        {
            return DataAnalysis.PackageFrame(Bas, data, ref dOut, true);
        }
        
        public static int PackageFrame(BaseMode Bas, object data, ref byte[] dOut, int version)
        {
            return PackageFrame(frameHeader_uint, Bas, RawSerialize(data, version), ref dOut);
        }

        /// <summary>
        /// 组装frame
        /// </summary>
        /// <param name="head"></param>
        /// <param name="Bas"></param>
        /// <param name="data"></param>
        /// <param name="dOut"></param>
        /// <returns></returns>
        public static int PackageFrame(UInt32 head, BaseMode Bas, object data, ref byte[] dOut)
        {
            byte[] payload = data as byte[] ?? RawSerialize(data);
            byte[] basBytes = RawSerialize(Bas);
            uint count = (uint)payload.Length / 4;
            dOut = new byte[4 + basBytes.Length + 4 + payload.Length + 4];
            int index = 0;
            foreach (byte[] part in new[] { BitConverter.GetBytes(head), basBytes, BitConverter.GetBytes(count), payload, CalculateCRC(payload, count) })
            {
                Array.Copy(part, 0, dOut, index, part.Length);
                index += part.Length;
            }
            return dOut.Length;
        }

       private static byte[] CalculateCRC(byte[] frame, uint size)
        {
            uint uiCRC = size;
            for (int i = 0; i < size * 4; i += 4)
                uiCRC += BitConverter.ToUInt32(frame, i);
            return BitConverter.GetBytes(~uiCRC + 1);
        }
        #endregion

        #region 解析接受到的数据

        /// <summary>
        /// 从缓冲区中获取帧头对应的索引  
        /// 从缓存中查找数据帧帧头
        /// </summary>
        /// <param name="buffer">待检测的缓冲区</param>
        /// <param name="bufferLength"></param>
        /// <param name="offset">偏移量</param>
        /// <returns>返回帧头索引</returns>
        public static int getHeadIndexForBuffer(byte[] buffer, int bufferLength, int offset)
        {
            for (int i = offset; i + frameHeader_byte.Length <= bufferLength; i++)
            {
                if (buffer[i] == frameHeader_byte[0] && buffer[i + 1] == frameHeader_byte[1]
                    && buffer[i + 2] == frameHeader_byte[2] && buffer[i + 3] == frameHeader_byte[3])
                    return i;
            }
            return -1;
        }
        #region KMP检测字节序列

        public static int GetHeadIndexUsingKMP(byte[] buffer, int bufferLength, int offset)
        {
            int[] lps = ComputeLPSArray(frameHeader_byte);
            int j = 0;
            for (int i = offset; i < bufferLength; i++)
            {
                while (j > 0 && buffer[i] != frameHeader_byte[j])
                    j = lps[j - 1];
                if (buffer[i] == frameHeader_byte[j])
                    j++;
                if (j == frameHeader_byte.Length)
                    return i - j + 1;
            }
            return -1;
        }


        /// <summary>
        /// KMP求取next数组
        /// </summary>
        /// <param name="pattern"></param>
        /// <returns></returns>
        private static int[] ComputeLPSArray(byte[] pattern)
        {
            int[] lps = new int[pattern.Length];
            int len = 0;
            for (int i = 1; i < pattern.Length;)
            {
                if (pattern[i] == pattern[len])
                    lps[i++] = ++len;
                else if (len > 0)
                    len = lps[len - 1];
                else
                    lps[i++] = 0;
            }
            return lps;
        }
        #endregion

        /// <summary>
        /// 校验帧是否完整
        /// </summary>
        /// <param name="buffer"></param>
        /// <param name="Datalen"></param>
        /// <returns></returns>
        public static bool IsFrameIntegrity(byte[] buffer, uint Datalen)
        {
            // 帧头 + 数据(Datalen 个字) + 校验(4)
            return buffer.Length >= HeadLength + Datalen * 4 + 4 && VerifyCheckSum(buffer, Datalen);
        }

        /// <summary>
        /// 从帧中获取相应片段
        /// </summary>
        /// <param name="frame">帧源</param>
        /// <param name="starIndex">起始索引</param>
        /// <param name="len">读取几个</param>
        /// <returns></returns>
        /// <summary>
        /// 网口帧头长度：标记、ProductID、DevAddr1、DevAddr、功能码、字数
        /// </summary>
        public const int HeadLength = 20;

        /// <summary>
        /// 设备的帧头：ProductID 与地址取自设备相关信息
        /// </summary>
        private static BaseMode GetBaseMode(DevRelatedInfo devRelated, CFunIndex funIndex)
        {
            return new BaseMode { ProductID = devRelated.proid, DevAddr1 = devRelated.addr1, DevAddr = devRelated.addr, FunIndex = funIndex };
        }

        public static byte[] GetByteData(byte[] frame, int starIndex, int len)
        {
            byte[] data = new byte[len];
            Array.Copy(frame, starIndex, data, 0, len);
            return data;
        }

        /// <summary>
        /// 数据校验，CRC16校验
        /// </summary>
        /// <param name="frame"></param>
        /// <param name="size"></param>
        /// <returns></returns>
        private static bool VerifyCheckSum(byte[] frame, uint size)
        {
            byte[] crc = CalculateCRC(GetByteData(frame, HeadLength, (int)size * 4), size);
            for (int i = 0; i < 4; i++)
            {
                if (frame[HeadLength + size * 4 + i] != crc[i])
                    return false;
            }
            return true;
        }

        #endregion

        #region 打包发送数据帧
        
        /// <summary>
        /// 发送转音数据帧（入队） 
        /// </summary>
        /// <param name="key"></param>
        /// <param name="dataMode"></param>
        /// <param name="funIndex"></param>
        /// <param name="isLast"></param>
        public static void BuildGroupFrame(string key, object dataMode, CFunIndex funIndex, bool isLast)
        {
            BuildFrame(key, dataMode, funIndex, isLast);
        }


        /// <summary>
        /// 将DataMode 转成 DataFrame，发送到指定的数据dao
        /// </summary>
        /// <param name="devRelated"></param>
        /// <param name="data"></param>
        /// <param name="funIndex"></param>
        /// <param name="isLast"></param>
        public static void BuildFrameByArray(DevRelatedInfo devRelated, byte[] data, CFunIndex funIndex, bool isLast)
        {
            byte[] frame = null;
            int len = PackageFrame(frameHeader_uint, GetBaseMode(devRelated, funIndex), data, ref frame);
            EnqueueDevFrame(devRelated.guid, new DataFrame { Data = frame, Offset = 0, Size = len }, isLast);
        }

        /// <summary>
        /// 将DataMode 转成 字节数组
        /// </summary>
        /// <param name="devRelated"></param>
        /// <param name="dataMode"></param>
        /// <param name="funIndex"></param>
        /// <param name="isLast"></param>
        /// <returns></returns>
        public static byte[] BuildFrameToByte(DevRelatedInfo devRelated, object dataMode, CFunIndex funIndex, bool isLast)
        {
            return BuildFrame(devRelated, dataMode, funIndex).Data;
        }
        /// <summary>
        /// 将DataMode 转成 DataFrame，发送到指定的数据dao
        /// </summary>
        /// <param name="devRelated"></param>
        /// <param name="dataMode"></param>
        /// <param name="funIndex"></param>
        /// <param name="isLast"></param>
        public static void BuildFrame(DevRelatedInfo devRelated, object dataMode, CFunIndex funIndex, bool isLast)
        {
            EnqueueDevFrame(devRelated.guid, BuildFrame(devRelated, dataMode, funIndex), isLast);
        }

        /// <summary>
        /// 将DataMode 转成 DataFrame，发送到指定设备
        /// </summary>
        /// <param name="key"></param>
        /// <param name="dataMode"></param>
        /// <param name="funIndex"></param>
        /// <param name="isLast"></param>
        public static void BuildFrame(string key, object dataMode, CFunIndex funIndex, bool isLast)
        {
            BuildFrame(CSysMess.GetDevRelatedInfoForGUID(key), dataMode, funIndex, isLast);
        }

        /// <summary>
        /// 将DataMode 转成 DataFrame
        /// </summary>
        /// <param name="dataMode"></param>
        /// <param name="funIndex"></param>
        public static DataFrame BuildFrame(object dataMode, CFunIndex funIndex)
        {
            return DataAnalysis.BuildFrame(dataMode, funIndex, false, true);
        }

        /// <summary>
        /// 将DataMode 转成 DataFrame
        /// </summary>
        /// <param name="devRelated"></param>
        /// <param name="dataMode"></param>
        /// <param name="funIndex"></param>
        public static DataFrame BuildFrame(DevRelatedInfo devRelated, object dataMode, CFunIndex funIndex)
        {
            return DataAnalysis.BuildFrame(GetBaseMode(devRelated, funIndex), dataMode, funIndex, true);
        }

        /// <summary>
        /// 添加到设备dao
        /// </summary>
        /// <param name="key"></param>
        /// <param name="frameData"></param>
        public static void EnqueueDevFrame(string key, DataFrame frameData, bool isLast = false, bool isvu = false)
        {
            if (ContainsKeyForDevFrame(key) > 0)
                DevConnManage.Manage.SendFrameAdd(key, frameData);
        }

        /// <summary>
        /// 添加到设备数据帧队列
        /// </summary>
        /// <param name="key"></param>
        /// <param name="frameData"></param>
        public static void EnqueueDevFrame(string key, Queue<DataFrame> frameData)
        {
            DevConnManage.Manage.SendFrameAdd(key, frameData);
        }

        /// <summary>
        /// 得到dev数据帧队列里的数量
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public static int GetDevFrameCount(string key)
        {
            return ContainsKeyForDevFrame(key) > 0 ? DevConnManage.Manage.SendFrameList[key].Count : 0;
        }

        /// <summary>
        /// 检查添加的字符是否存在
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public static int ContainsKeyForDevFrame(string key)
        {
            return key != null && DevConnManage.Manage.SendFrameList.ContainsKey(key) ? 1 : 0;
        }

        public static void CreateKeyForDevFrame(string key, int portType)
        {
            DevConnManage.Manage.SendFrameListAdd(key);
        }

        #endregion

        public static DataFrame FirForceEnd(DevRelatedInfo devRelated)
        {
            return null;
        }
    }
}
