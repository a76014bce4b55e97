using System;
using System.Collections.Generic;
using DevOperate;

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
            return null;
        }

        public static byte[] RawSerialize(object anything, int version)
        {
            return null;
        }
        #endregion 

        #region 封装、组包

        public static int PackageFrame(BaseMode Bas, object data, ref byte[] dOut)
        {
            return 0;
        }
        
        public static int PackageFrame(BaseMode Bas, object data, ref byte[] dOut, int version)
        {
            return 0;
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
            return 0;
        }

       private static byte[] CalculateCRC(byte[] frame, uint size)
        {
            return null;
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
            return 0;
        }


        /// <summary>
        /// KMP求取next数组
        /// </summary>
        /// <param name="pattern"></param>
        /// <returns></returns>
        private static int[] ComputeLPSArray(byte[] pattern)
        {
            return null;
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
            return true;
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
            return null;
        }
        /// <summary>
        /// 将DataMode 转成 DataFrame，发送到指定的数据dao
        /// </summary>
        /// <param name="devRelated"></param>
        /// <param name="dataMode"></param>
        /// <param name="funIndex"></param>
        /// <param name="isLast"></param>
        public static void BuildFrame(DevRelatedInfo devRelated, object dataMode, CFunIndex funIndex, bool isLast)
        { }

        /// <summary>
        /// 将DataMode 转成 DataFrame，发送到指定设备
        /// </summary>
        /// <param name="key"></param>
        /// <param name="dataMode"></param>
        /// <param name="funIndex"></param>
        /// <param name="isLast"></param>
        public static void BuildFrame(string key, object dataMode, CFunIndex funIndex, bool isLast)
        { }

        /// <summary>
        /// 将DataMode 转成 DataFrame
        /// </summary>
        /// <param name="dataMode"></param>
        /// <param name="funIndex"></param>
        public static DataFrame BuildFrame(object dataMode, CFunIndex funIndex)
        {
            return null;
        }

        /// <summary>
        /// 将DataMode 转成 DataFrame
        /// </summary>
        /// <param name="devRelated"></param>
        /// <param name="dataMode"></param>
        /// <param name="funIndex"></param>
        public static DataFrame BuildFrame(DevRelatedInfo devRelated, object dataMode, CFunIndex funIndex)
        {
            return null;
        }

        /// <summary>
        /// 添加到设备dao
        /// </summary>
        /// <param name="key"></param>
        /// <param name="frameData"></param>
        public static void EnqueueDevFrame(string key, DataFrame frameData, bool isLast = false, bool isvu = false)
        {
        }

        /// <summary>
        /// 添加到设备数据帧队列
        /// </summary>
        /// <param name="key"></param>
        /// <param name="frameData"></param>
        public static void EnqueueDevFrame(string key, Queue<DataFrame> frameData)
        {
        }

        /// <summary>
        /// 得到dev数据帧队列里的数量
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public static int GetDevFrameCount(string key)
        {
            return 0;
        }

        /// <summary>
        /// 检查添加的字符是否存在
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public static int ContainsKeyForDevFrame(string key)
        {
            return 0;

        }

        public static void CreateKeyForDevFrame(string key, int portType)
        {
        }

        #endregion

        public static DataFrame FirForceEnd(DevRelatedInfo devRelated)
        {
            return null;
        }
    }
}
