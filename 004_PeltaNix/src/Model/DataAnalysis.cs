/*
 * Packs model objects into device frames and reads replies back. A frame is the 4-byte header
 * constant, then the BaseMode fields (BaseModeSingle for USB and serial, the full BaseMode when
 * IsNet). After those come a 4-byte payload length counted in 32-bit words, the payload, and a
 * 4-byte checksum. BuildFrame fills or takes a BaseMode and calls PackageFrame, which serializes
 * the payload through RawSerialize. GetBaseMode, RestoreObject and RestoreAMP_V_I_P read received
 * frames with matching offsets, four bytes further in when IsNet.
 */
using AppHelper;
using DevOperate;
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;

namespace PeltaNix.Model;
public class DataAnalysis
{
    public void Conven(string key, DataFrame frameData)
    {
        byte[] bytes = new byte[4];
        Buffer.BlockCopy(frameData.Data, 4, bytes, 0, 4);

        string str = CCommon.ByteToString(bytes, bytes.Length);
    }

    public static DataFrame Broadcast()
    {
        // EmptyModel means header only: PackageFrame leaves its payload out of the frame.
        return BuildFrame(new EmptyModel(), CFunIndex.GET_BroadCast, false);
    }

    public static DataFrame Broadcast(string key)
    {
        return BuildFrame(new EmptyModel(), CFunIndex.GET_BroadCast, false);
    }

    /// <summary>
    /// 构建一个完整的帧，或多个帧合成一个积分帧
    /// </summary>
    /// <param name="bas">帧头的固定信息</param>
    /// <param name="dataMode">需要写入的结构体</param>
    /// <param name="funIndex">功能码</param>
    /// <param name="IsNet">是否需要在源代码基础上偏移四个字节用于考虑网口的额外地址</param>
    /// <returns></returns>
    public static DataFrame BuildFrame(BaseMode bas, object dataMode, CFunIndex funIndex, bool IsNet = false)
    {
        byte[] data = new byte[256];
        int len = 0;
        // Sets FunIndex on the caller's BaseMode, so the object passed in keeps this function code
        // after the call.
        bas.FunIndex = funIndex;
        // PackageFrame replaces the 256-byte buffer with one of the exact frame length, and Size
        // becomes that length, or -1.
        len = PackageFrame(bas, dataMode, ref data, IsNet);

        DataFrame dataFrame = new DataFrame();
        dataFrame.Data = data;
        dataFrame.Offset = 0;
        dataFrame.Size = len;
        return dataFrame;
    }
    //使用随机码的帧头数据,USB和串口
    public static DataFrame BuildFrame(object dataMode, CFunIndex funIndex, bool isLast, bool IsNet = false)
    {
        //填充设备的类型和  协议
        BaseMode baseMode = new BaseMode();

        byte[] data = new byte[256];
        int len = 0;

        //网口特有的判断方式
        if (!IsNet)
        {
            // This overload always uses fixed addresses: all-ones ProductID and DevAddr for USB
            // and serial. The network form uses its own ProductID and also fills DevAddr1.
            baseMode.ProductID = 0xffffffff;
            baseMode.DevAddr = 0xffff;
        }
        else
        {
            baseMode.ProductID = 0xEEEEEEEE;
            baseMode.DevAddr = 0xffff;
            baseMode.DevAddr1 = 0xffffffff;
        }

        //功能码
        baseMode.FunIndex = funIndex;
        len = PackageFrame(baseMode, dataMode, ref data, IsNet);

        DataFrame dataFrame = new DataFrame();

        dataFrame.Data = data;
        dataFrame.Offset = 0;
        dataFrame.Size = len;
        return dataFrame;
    }

    /// <summary>
    /// 计算帧的校验和
    /// </summary>
    /// <param name="frame">帧数据</param>
    /// <param name="size">帧长度</param>
    /// <returns></returns>
    private static byte[] CalculateCRC(byte[] frame, uint size)
    {
        // Starts from the word count, adds each little-endian 32-bit word of the first size*4
        // bytes, and returns the two's complement, so count plus words plus checksum wraps to
        // zero. For example, one word 01 00 00 00 with size 1 sums to 2, and ~2 + 1 = 0xFFFFFFFE,
        // returned as FE FF FF FF.
        uint uiTempData = 0;

        uint uiCRC = size;
        for (int i = 0; i < size * 4; i += 4)
        {
            uiTempData = ((uint)(frame[i + 3] & 0xFF) << 24) + ((uint)(frame[i + 2] & 0xFF) << 16) + ((uint)(frame[i + 1] & 0xFF) << 8) + (uint)(frame[i] & 0xFF);
            uiCRC += uiTempData;
        }
        uiCRC = (~uiCRC + 1);
        return BitConverter.GetBytes(uiCRC);
    }

    /// <summary>
    /// 解析帧头
    /// </summary>
    /// <param name="bas">返回baseMode</param>
    /// <param name="mdindex">扩展数据</param>
    /// <param name="frame">接收数据</param>
    /// <param name="IsNet">是否是网口模式</param>
    /// <returns>帧头长度</returns>
    public static int GetBaseMode(BaseMode bas, ref UInt16 mdindex, byte[] frame, bool IsNet)
    {
        //IsNet主要是为了增加网口的额外地址
        int isNetIndex = 0;
        // Reads ProductID at offset 4, just after the header constant, and DevAddr1 at 8 when
        // IsNet. DevAddr and FunIndex are read at 8 and 10, shifted by four when IsNet. The
        // two-byte extra index is read at 20 (24 for net) only when the frame is longer than that,
        // otherwise it is 0. The return value is BaseMode's marshalled size plus 12, plus four for
        // net.
        if (IsNet)
            isNetIndex = 4;

        //填充设备的类型和  协议
        bas.ProductID = BitConverter.ToUInt32(frame, 4);
        if (IsNet)
        {
            bas.DevAddr1 = BitConverter.ToUInt32(frame, 8);
        }
        bas.DevAddr = BitConverter.ToUInt16(frame, 8 + isNetIndex);
        bas.FunIndex = (CFunIndex)BitConverter.ToUInt16(frame, 10 + isNetIndex);
        if (frame.Length > 20 + isNetIndex)
        {
            mdindex = BitConverter.ToUInt16(frame, 20 + isNetIndex);
        }
        else
        {
            mdindex = 0;
        }

        //BaseMode的长度+小端长度
        return System.Runtime.InteropServices.Marshal.SizeOf(bas) + 12 + isNetIndex;
    }

    /// <summary>
    /// 解析数据
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="obj"></param>
    /// <param name="frame"></param>
    /// <param name="offset"></param>
    ///<param name="IsNet"></param>
    public static void RestoreObject<T>(T obj, byte[] frame, int offset, bool IsNet)
    {
        //IsNet主要是为了增加网口的额外地址
        int isNetIndex = 0;
        if (IsNet)
            isNetIndex = 4;

        // The payload runs from byte 16 (20 when IsNet) to four bytes before the end, leaving out
        // the trailing checksum. For example, a 28-byte USB frame gives 8 payload bytes from
        // offset 16. A frame shorter than 20 bytes (24 for net) gives a negative length and
        // throws.
        byte[] res = new byte[frame.Length - isNetIndex - 20];//16  + 4网口地址偏移

        Array.Copy(frame, 16 + isNetIndex, res, 0, res.Length);
        // Fills the caller's object in place, so the reply reaches the caller's model.
        int index = 0;
        ByteSerializeHelper.BytesToObject(res, obj, ref index);
    }

    #region  具体传输数据需设置
    /// <summary>
    /// 将数据封到帧的基本格式
    /// </summary>
    /// <param name="Bas">帧头</param>
    /// <param name="data">写入的数据</param>
    /// <param name="dOut">封装后的总报文</param>
    /// <param name="IsNet">是否是网口模式，如果是USB和串口传输模式不使用</param>
    /// <returns></returns>
    public static int PackageFrame(BaseMode Bas, object data, ref byte[] dOut, bool IsNet = false)
    {
        //转小端
        byte[] structBytes;
        // A null payload packs as zero words, so its length field and checksum cover nothing.
        if (data == null)
            structBytes = new byte[0];
        else
            structBytes = RawSerialize(data);

        //上传设置特殊判断 只上传大小只有4，避免设备崩掉
        if ((DevOperate.CFunIndex)Bas.FunIndex == DevOperate.CFunIndex.SET_PROTO)
        {
            // SET_PROTO sends only the last four serialized bytes, so its model must serialize to
            // at least four bytes.
            byte[] serialized = structBytes;
            structBytes = new byte[4];
            for (int i = 0; i < 4; i++)
            {
                structBytes[i] = serialized[serialized.Length - 4 + i];
            }
        }

        //帧头转小端
        byte[] basBytes = null;
        // USB and serial frames carry only ProductID, DevAddr and FunIndex through BaseModeSingle;
        // network frames serialize the whole BaseMode.
        if (!IsNet)
        {
            BaseModeSingle s = new BaseModeSingle();
            s.DevAddr = Bas.DevAddr;
            s.FunIndex = Bas.FunIndex;
            s.ProductID = Bas.ProductID;
            basBytes = RawSerialize(s);
        }
        else
            basBytes = RawSerialize(Bas);

        //数据长度转小端
        byte[] basLength = BitConverter.GetBytes((int)(structBytes.Length / 4));

        //校验码小端
        byte[] crc = CalculateCRC(structBytes, (uint)structBytes.Length / 4);//计算校验值

        // The length field counts whole words. For example, a 10-byte payload is sent with length
        // 2: all 10 bytes are written, but only the first 8 are summed into the checksum.
        int outLen = basBytes.Length + basLength.Length + frameHeader_byte.Length + crc.Length;
        System.IO.Stream out1 = new MemoryStream();

        out1.Write(frameHeader_byte, 0, frameHeader_byte.Length);
        out1.Write(basBytes, 0, basBytes.Length);
        out1.Write(basLength, 0, basLength.Length);

        // For an EmptyModel the length and checksum still come from its serialized bytes, but
        // those bytes are left out of the frame and of outLen.
        if (!(data is EmptyModel))
        {
            out1.Write(structBytes, 0, structBytes.Length);
            outLen += structBytes.Length;
        }

        out1.Write(crc, 0, crc.Length);

        out1.Position = 0;
        dOut = new byte[outLen];
        int len = out1.Read(dOut, 0, dOut.Length);
        out1.Close();

        // Returns the number of bytes read back from the stream, which equals outLen; it returns
        // -1 only if nothing was read.
        if (len > 0)
        {
            return len;
        }
        return -1;
    }

    public static UInt32 frameHeader_uint = 0x5A1AA1A5;
    /// <summary>
    /// The header constant's bytes in this machine's byte order, written first in every frame.
    /// </summary>
    public static byte[] frameHeader_byte = BitConverter.GetBytes(frameHeader_uint);
    public static byte[] RawSerialize(object anything)
    {
        // FIRDataSet is written field by field with BinaryWriter, then each Data element, so a
        // null Data gives only the four leading fields.
        if (anything is FIRDataSet)
        {
            FIRDataSet data = anything as FIRDataSet;
            byte[] resutl = null;
            using (MemoryStream ms = new MemoryStream())
            using (BinaryWriter bw = new BinaryWriter(ms))
            {
                bw.Write(data.PresetNo);
                bw.Write(data.Channel);
                bw.Write(data.ChunkNo);
                bw.Write(data.Unused1);
                if (data.Data != null)
                {
                    for (int i = 0; i < data.Data.Length; i++)
                    {
                        bw.Write(data.Data[i]);
                    }
                }
                resutl = ms.ToArray();
            }
            return resutl;
        }
        else if (anything is ArrayFloat)
        {
            byte[] resutl = null;
            // Elements are serialized one at a time into a 4096-byte scratch buffer, so the packed
            // array must fit in 4096 bytes.
            byte[] arrayGroup = new byte[4096];
            int allLen = 0;
            for (int i = 0; i < ((ArrayFloat)anything).values.Length; i++)
            {
                var itemBytes = RawSerialize(((ArrayFloat)anything).values[i]);
                Array.Copy(itemBytes, 0, arrayGroup, allLen, itemBytes.Length);
                allLen += itemBytes.Length;
            }
            resutl = new byte[allLen];
            Array.Copy(arrayGroup, 0, resutl, 0, allLen);
            return resutl;
        }
        else if (anything is ArrayByte)
        {
            byte[] resutl = null;
            byte[] arrayGroup = new byte[4096];
            int allLen = 0;
            for (int i = 0; i < ((ArrayByte)anything).values.Length; i++)
            {
                var itemBytes = RawSerialize(((ArrayByte)anything).values[i]);
                Array.Copy(itemBytes, 0, arrayGroup, allLen, itemBytes.Length);
                allLen += itemBytes.Length;
            }
            resutl = new byte[allLen];
            Array.Copy(arrayGroup, 0, resutl, 0, allLen);
            return resutl;
        }
        else if (anything is System.Collections.IList && !(anything is Array))
        {
            // A list block (e.g. the AMP mode list) goes out element after element.
            MemoryStream ms = new MemoryStream();
            foreach (object item in (System.Collections.IList)anything)
            {
                byte[] itemBytes = RawSerialize(item);
                ms.Write(itemBytes, 0, itemBytes.Length);
            }
            return ms.ToArray();
        }
        else
        {
            byte[] res = ByteSerializeHelper.ObjectToByte(anything);
            return res;
        }
    }

    /// <summary>
    /// 解析数据
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="obj"></param>
    /// <param name="frame"></param>
    /// <param name="offset"></param>
    /// <param name="IsNet"></param>
    public static void RestoreAMP_V_I_P<T>(List<T> obj, byte[] frame, int offset, bool IsNet)
    {
        //IsNet主要是为了增加网口的额外地址
        int isNetIndex = 0;
        if (IsNet)
            isNetIndex = 4;

        // The record count is the payload length (frame minus 20 bytes, 24 for net) divided by one
        // record's serialized size. Records are read at 20-byte steps from byte 16 (20 for net).
        // For example, with 20-byte records a 60-byte USB frame yields two records, from offsets
        // 16 and 36. Leftover bytes short of a record are ignored.
        int objBaseLength = AppHelper.ByteSerializeHelper.GetObjectToBytesLength(new AMP_V_I_P_Upper());

        //解析数据
        byte[] fram1 = new byte[objBaseLength];
        for (int i = 0; i < (frame.Length - isNetIndex - 20) / objBaseLength; i++)
        {
            //计算当前解析数据的偏移量
            Array.Copy(frame, 16 + isNetIndex + i * 20, fram1, 0, fram1.Length);
            AMP_V_I_P_Upper s = new AMP_V_I_P_Upper();
            // The record is a class laid out by its [ByteData] members, so it is read by the byte
            // serializer (Marshal only lays out structs).
            int index = 0;
            // Each record is a new object appended to the caller's list; fram1 is reused as the
            // copy buffer.
            obj.Add((T)AppHelper.ByteSerializeHelper.BytesToObject(fram1, s, ref index));
        }
    }
    #endregion
}
