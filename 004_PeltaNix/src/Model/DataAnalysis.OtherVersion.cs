/*
 * Builds and parses the device protocol frames. A frame is the 4-byte header from
 * frameHeader_uint, a head serialized from BaseModeSingle or, for network frames, BaseMode, a
 * payload length counted in 4-byte words, the payload, and a 4-byte checksum over the payload
 * words. BuildFrame fills the addressing fields and PackageFrame lays out the bytes, serializing
 * the payload through RawSerialize. GetBaseMode, RestoreObject and RestoreAMP_V_I_P read received
 * frames, where network frames carry 4 more head bytes for DevAddr1.
 */
using DevOperate;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using AppHelper;
using System.IO;
using System.Runtime.InteropServices;
namespace PeltaNix.Model
{
    public class DataAnalysis
    {
        public void Conven(string key,DataFrame frameData)
        {         
            byte[] data = new byte[4];
            System.Buffer.BlockCopy(frameData.Data, 4, data, 0, 4);
            string strr = CCommon.ByteToString(data, data.Length);
          

        }

        /// <summary>
        /// Broadcast frame with function YF_BROADCAST, no payload, ProductID 0xFFFFFFFF and DevAddr
        /// 0xFFFF, built through the non-network BuildFrame.
        /// </summary>
        public static DataFrame Broadcast()
        {
            return BuildFrame(new EmptyModel(), CFunIndex.YF_BROADCAST, false, false);
        }
        
        /// <summary>
        /// Gives the same frame as the parameterless overload.
        /// </summary>
        public static DataFrame Broadcast(string key)
        {
            return BuildFrame(new EmptyModel(), CFunIndex.YF_BROADCAST, false, false);
        }
        /// <summary>
        /// 构建帧
        /// </summary>
        public static DataFrame BuildFrame(BaseMode bas, object dataMode, CFunIndex funIndex, bool IsNet = false)
        {
            // PackageFrame replaces this array through ref with one of the exact frame length.
            byte[] frame = new byte[256];
            int cnt = 0;
            // Writes the function code into the caller's BaseMode, so the object passed in keeps
            // this code afterwards.
            bas.FunIndex = funIndex;
            cnt = PackageFrame(bas, dataMode, ref frame, IsNet);
            DataFrame frameOut = new DataFrame();
            frameOut.Data = frame;
            frameOut.Offset = 0;
            // Size is -1 when PackageFrame read no bytes.
            frameOut.Size = cnt;
            return frameOut;
        }

        /// <summary>
        /// 构建帧
        /// </summary>
        /// <param name="isLast">广播设备为全局变量需改为FF，广播需保持一致</param>
        public static DataFrame BuildFrame(object dataMode, CFunIndex funIndex, bool isLast, bool IsNet = false)
        {
            BaseMode bas = new BaseMode();
            byte[] frame = new byte[256];
            int cnt = 0;
            // Non-network frames use ProductID 0xFFFFFFFF; network frames use 0xEEEEEEEE and also
            // set DevAddr1 to 0xFFFFFFFF.
            if (!IsNet)
            {
                bas.ProductID = 0xFFFFFFFF;
                bas.DevAddr = 0xFFFF;
            }
            else
            {
                bas.ProductID = 0xEEEEEEEE;
                bas.DevAddr = 0xFFFF;
                bas.DevAddr1 = 0xFFFFFFFF;
            }
            bas.FunIndex = funIndex;
            // IsNet is passed on, so network frames get the longer head that carries DevAddr1.
            cnt = PackageFrame(bas, dataMode, ref frame, IsNet);
            DataFrame frameOut = new DataFrame();
            frameOut.Data = frame;
            frameOut.Offset = 0;
            frameOut.Size = cnt;
            return frameOut;
        }

        /// <summary>
        /// 计算校验码
        /// </summary>
        private static byte[] CalculateCRC(byte[] frame, uint size)
        {
            // Adds the word count to the sum of the payload read as little-endian 32-bit words,
            // then takes the two's complement, so count plus words plus checksum comes to zero.
            // Example: one word 0x00000002 gives 1 + 2 = 3 and a checksum of 0xFFFFFFFD.
            uint nUsrSum = 0;
            uint nUsrSumCRC = size;

            for (int i = 0; i < size * 4; i += 4)
            {
                nUsrSum = (UInt32)(((frame[i + 0 + 3] & 0xff) << 24) + ((frame[i + 0 + 2] & 0xff) << 16) + ((frame[i + 0 + 1] & 0xff) << 8) + (frame[i + 0] & 0xff));
                nUsrSumCRC += nUsrSum;
            }
            nUsrSumCRC = ~nUsrSumCRC + 1;//补码生成
            // BitConverter writes the checksum in the machine's byte order.
            return BitConverter.GetBytes(nUsrSumCRC);
        }
        /// <summary>
        /// 整串数据解包头
        /// </summary>
        /// <returns>返回数据偏移量</returns>
        public static int GetBaseMode(BaseMode bas, ref UInt16 mdindex, byte[] frame, bool IsNet)
        {
            // Non-network offsets: ProductID at 4, DevAddr at 8, FunIndex at 10, mdindex at 20; a
            // network frame puts DevAddr1 at 8 and shifts the later fields by 4.
            int n = 0;
            if (IsNet)
                n = 4;
            bas.ProductID = BitConverter.ToUInt32(frame, 4);
            if (IsNet)
            {
                bas.DevAddr1 = BitConverter.ToUInt32(frame, 8);
            }
            bas.DevAddr = BitConverter.ToUInt16(frame, 8 + n);
            bas.FunIndex = (CFunIndex)BitConverter.ToUInt16(frame, 10 + n);
            // A frame of 20 + n bytes or fewer has no mdindex and reports 0.
            if (frame.Length > 20 + n)
            {
                mdindex = BitConverter.ToUInt16(frame, 20 + n);
            }
            else
            {
                mdindex = 0;
            }
            // Returned offset is the marshalled size of BaseMode plus 12, plus 4 more for a
            // network frame.
            return Marshal.SizeOf(bas) + 12 + n;
        }
        /// <summary>
        /// 数据指令的反序列化
        /// </summary>
        public static void RestoreObject<T>(T obj, byte[] frame, int offset, bool IsNet)
        {
            int n = IsNet ? 4 : 0;
            // Example: a 28-byte non-network frame gives 8 payload bytes copied from index 16.
            byte[] data = new byte[frame.Length - n - 20];
            Array.Copy(frame, 16 + n, data, 0, data.Length);
            ObjSerialize.RawDeserialize(data, obj);
        }
        /// <summary>
        /// 全局帧打包
        /// </summary>
        /// <returns>返回帧的字节数组长度</returns>
        public static int PackageFrame(BaseMode Bas, object data, ref byte[] dOut, bool IsNet = false)
        {
            byte[] dataBuffer;
            // A null payload becomes an empty buffer, giving a length of 0 and a checksum of 0.
            if (data == null)
                dataBuffer = new byte[0];
            else
                dataBuffer = RawSerialize(data);
            // For YF_WriteSingleCaliPoint only the last 4 serialized bytes are sent.
            if (Bas.FunIndex == CFunIndex.YF_WriteSingleCaliPoint)
            {
                byte[] tmp = dataBuffer;
                dataBuffer = new byte[4];
                for (int i = 0; i < 4; i++)
                {
                    dataBuffer[i] = tmp[tmp.Length - 4 + i];
                }
            }
            byte[] head = null;
            if (!IsNet)
            {
                // Non-network frames copy DevAddr, FunIndex and ProductID into the shorter
                // BaseModeSingle head, leaving out DevAddr1.
                BaseModeSingle single = new BaseModeSingle();
                single.DevAddr = Bas.DevAddr;
                single.FunIndex = Bas.FunIndex;
                single.ProductID = Bas.ProductID;
                head = RawSerialize(single);
            }
            else
                head = RawSerialize(Bas);

            // Length is in 4-byte words: an 8-byte payload writes 2, and bytes past a multiple of
            // 4 count neither here nor in the checksum.
            byte[] dataLen = BitConverter.GetBytes((UInt32)(dataBuffer.Length / 4));
            byte[] crc = CalculateCRC(dataBuffer, (UInt32)dataBuffer.Length / 4);
            int cnt = head.Length +
                dataLen.Length +
                frameHeader_byte.Length +
                crc.Length;
            Stream s = new MemoryStream();
            s.Write(frameHeader_byte, 0, frameHeader_byte.Length);
            s.Write(head, 0, head.Length);  
            s.Write(dataLen, 0, dataLen.Length);  //内容长度
            // An EmptyModel payload is left out of the frame; the length and checksum written are
            // still the ones computed above.
            if (!(data is EmptyModel))
            {
                s.Write(dataBuffer, 0, dataBuffer.Length);//写数据
                cnt += dataBuffer.Length;
            }
            s.Write(crc, 0, crc.Length);//写校验位
            s.Position = 0;
            // The stream is read back into an array of exactly cnt bytes; -1 is returned only when
            // nothing was read.
            dOut = new byte[cnt];
            int n = s.Read(dOut, 0, dOut.Length);
            s.Close();
            if (n > 0)
            {
                return n;
            }
            else
                return -1;
        }
        /// <summary>
        /// 序列化
        /// </summary>
        public static byte[] RawSerialize(object anything)
        {

            //FIR配置下发需按绘图卡顺序下发
            if (anything is FIRDataSet)
            {
                // BinaryWriter writes little-endian: PresetNo, Channel, ChunkNo, Unused1, then
                // each Data element; a null Data writes only the four fields.
                FIRDataSet Data = anything as FIRDataSet;
                byte[] b = null;
                using (MemoryStream src = new MemoryStream())
                {
                    using (BinaryWriter bw = new BinaryWriter(src))
                    {
                        bw.Write(Data.PresetNo);
                        bw.Write(Data.Channel);
                        bw.Write(Data.ChunkNo);
                        bw.Write(Data.Unused1);
                        if (Data.Data != null)
                            for (int i = 0; i < Data.Data.Length; i++)
                            {
                                bw.Write(Data.Data[i]);
                            }
                        b = src.ToArray();
                    }
                }
                return b;
            }
            else if (anything is ArrayFloat)
            {
                // Each element is serialized in turn and appended; the total must fit in the
                // 4096-byte buffer or Array.Copy throws.
                byte[] result = null;
                byte[] buffer = new byte[4096];
                int count = 0;
                for (int i = 0; i < ((ArrayFloat)anything).values.Length; i++)
                {
                    byte[] tmp = RawSerialize(((ArrayFloat)anything).values[i]);
                    Array.Copy(tmp, 0, buffer, count, tmp.Length);
                    count += tmp.Length;
                }
                result = new byte[count];
                Array.Copy(buffer, 0, result, 0, count);
                return result;
            }
            else if (anything is ArrayByte)
            {
                // Same as the ArrayFloat case, element by element, with the same 4096-byte limit.
                byte[] result = null;
                byte[] buffer = new byte[4096];
                int count = 0;
                for (int i = 0; i < ((ArrayByte)anything).values.Length; i++)
                {
                    byte[] tmp = RawSerialize(((ArrayByte)anything).values[i]);
                    Array.Copy(tmp, 0, buffer, count, tmp.Length);
                    count += tmp.Length;
                }
                result = new byte[count];
                Array.Copy(buffer, 0, result, 0, count);
                return result;
            }
            else
            {
                // Every other type goes to ByteSerializeHelper.ObjectToByte.
                byte[] rawData = ByteSerializeHelper.ObjectToByte(anything);
                return rawData;
            }
        }
        /// <summary>
        /// 数据指令的批量反序列化
        /// </summary>
        public static void RestoreAMP_V_I_P<T>(List<T> obj, byte[] frame, int offset, bool IsNet)
        {
            int n = IsNet ? 4 : 0;
            // Records are counted by dividing the payload length by the marshalled size of
            // AMP_V_I_P_Upper, so a partial trailing record is dropped.
            int num = Marshal.SizeOf(new AMP_V_I_P_Upper());
            byte[] data = new byte[num];
            for (int i = 0; i < (frame.Length - n - 20) / num; i++)//20 = 帧前缀12个字节 + 数据长度4个字节 + CRC4个字节
            {
                Array.Copy(frame, 16 + n + i * 20, data, 0, data.Length);
                AMP_V_I_P_Upper dataReceive = new AMP_V_I_P_Upper();
                // Each record gets a fresh AMP_V_I_P_Upper; the cast throws unless T accepts that
                // type.
                obj.Add((T)((object)ObjSerialize.RawDeserialize(data, dataReceive)));
            }

        }

        public static uint frameHeader_uint = 0x5A1AA1A5;
        /// <summary>
        /// BitConverter gives the header bytes in the machine's byte order.
        /// </summary>
        public static byte[] frameHeader_byte = BitConverter.GetBytes(frameHeader_uint);

    }
}
