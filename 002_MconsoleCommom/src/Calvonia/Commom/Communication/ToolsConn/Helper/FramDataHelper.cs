/*
 * Static helpers that decode frame bytes into objects. GetBaseMode reads the fixed header, and
 * RestoreObject fills any object's public fields by reflection, walking the frame in order.
 * CheckAck combines the two to turn a PACK_GET reply into a result text and success flag on an
 * Ack. Every read uses BitConverter, so values come out in host byte order and are swapped only
 * when IsNet is true.
 */
using DevOperate;
using Calvonia.Commom.Communication.ToolsConn;
using System;
using System.Linq.Expressions;
using System.Net;
using System.Text;

namespace Calvonia.Commom.Communication.ToolsConn.Helper
{
    public class FramDataHelper
    {

        /// <summary>
        /// 解析基础帧头
        /// </summary>
        /// <param name="frame"></param>
        public static int GetBaseMode(BaseMode bas, ref UInt16 mdindex, byte[] frame, bool IsNet)
        {
            // Header layout: PL and MC take 4 bytes each, then SES, the module index, Cmd, CrErr,
            // CheckSum and DataLen take 2 bytes each, 20 bytes in all; that is the returned
            // offset, and a shorter frame makes BitConverter throw.
            int offset = 0;
            bas.PL = (uint)BitConverter.ToInt32(frame, offset); offset += 4;
            bas.MC = (uint)BitConverter.ToInt32(frame, offset); offset += 4;
            bas.SES = BitConverter.ToUInt16(frame, offset); offset += 2;
            mdindex = BitConverter.ToUInt16(frame, offset); offset += 2;
            bas.Cmd = BitConverter.ToUInt16(frame, offset); offset += 2;
            bas.CrErr = BitConverter.ToUInt16(frame, offset); offset += 2;
            bas.CheckSum = BitConverter.ToUInt16(frame, offset); offset += 2;
            bas.DataLen = BitConverter.ToUInt16(frame, offset); offset += 2;


            // Every header value except CrErr and CheckSum is swapped; on a little-endian host,
            // big-endian bytes 00 40 first read as 0x4000 become 0x0040.
            if (IsNet)
            {
                //转换成网络字节序
                bas.PL = (uint)IPAddress.HostToNetworkOrder((int)bas.PL);
                bas.MC = (uint)IPAddress.HostToNetworkOrder((int)bas.MC);
                bas.SES = (UInt16)IPAddress.HostToNetworkOrder((short)bas.SES);
                mdindex = (UInt16)IPAddress.HostToNetworkOrder((short)mdindex);
                bas.Cmd = (UInt16)IPAddress.HostToNetworkOrder((short)bas.Cmd);
                bas.DataLen = (UInt16)IPAddress.HostToNetworkOrder((short)bas.DataLen);
            }
            return offset;
        }

        /// <summary>
        /// int转Struct(offset 从哪里开始转)
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="frame"></param>
        /// <param name="offset"></param>
        public static void RestoreObject<T>(T obj, byte[] frame, int offset, bool IsNet)
        {

            // The order in which GetFields returns the fields decides the read order, so it must
            // match the wire layout; an object with a UInt16, a Byte and a UInt32 read from offset
            // 14 takes bytes 14–15, 16 and 17–20.
            System.Reflection.FieldInfo[] myInfo = obj.GetType().GetFields();
            var baseMd = typeof(BaseMode);
            // A field whose name also appears as a public field on BaseMode is skipped and uses up
            // no bytes.
            for (int i = 0; i < myInfo.Length; i++)
            {
                //首先判断是否需要这个值
                //项目中对应结构体的基本属性值没有所以在写协议，先去掉基础类型数据
                if (baseMd.GetField(myInfo[i].Name) == null)
                {
                    //需要转换
                    switch (myInfo[i].FieldType.Name)
                    {
                        // Int32 and Int16 are byte-swapped when IsNet is true, like the unsigned types.
                        case "Int32":
                            Int32 value2 = BitConverter.ToInt32(frame, offset);
                            if (IsNet)//转换成网络字节序
                            {
                                value2 = IPAddress.HostToNetworkOrder(value2);
                            }
                            myInfo[i].SetValue(obj, value2);//装箱动作
                            offset += 4;//在加入偏移量
                            break;

                        case "UInt32":
                            // The unsigned value is swapped through an int cast, which keeps the
                            // same bits.
                            UInt32 value = BitConverter.ToUInt32(frame, offset);
                            if (IsNet)//转换成网络字节序
                            {
                                value = (UInt32)IPAddress.HostToNetworkOrder((int)value);
                            }
                            myInfo[i].SetValue(obj, value);//装箱动作
                            offset += 4; break;

                        case "UInt16":

                            UInt16 value1 = BitConverter.ToUInt16(frame, offset);
                            if (IsNet)//转换成网络字节序
                            {
                                value1 = (UInt16)IPAddress.HostToNetworkOrder((short)value1);
                            }
                            myInfo[i].SetValue(obj, value1);//装箱动作
                            offset += 2; break;

                        case "Int16":
                            Int16 value3 = BitConverter.ToInt16(frame, offset);
                            if (IsNet)//转换成网络字节序
                            {
                                value3 = IPAddress.HostToNetworkOrder(value3);
                            }
                            myInfo[i].SetValue(obj, value3);//装箱动作
                            offset += 2; break;
                        // A single byte is never swapped.
                        case "Byte":
                            myInfo[i].SetValue(obj, frame[offset]);//装箱动作

                            offset += 1; break;
                        // Enum[] fields and any other type, such as strings, are left unset and do
                        // not move the offset, so the next numeric field is read from where the
                        // skipped field would have begun.
                        case "Enum[]":
                            break;
                        default:
                            break;
                    }
                }

            }
        }

        /// <summary>
        /// 结果命令行检查
        /// </summary>
        /// <param name="ack"></param>
        /// <param name="frame"></param>
        public static void CheckAck(Ack ack, string ip, string key, byte[] frame)
        {
            if (ack == null)
            {
                return;
            }
            //对于获取回写数据，需要验证
            if (ack.msgFlag && key == "PACK_GET")
            {
                // The header is read in host order, and isSuccess starts true; only the 0x0013
                // case can set it to false.
                BaseMode bas = new BaseMode();
                ushort mdindex = 0;
                FramDataHelper.GetBaseMode(bas, ref mdindex, frame, false);
                ack.isSuccess = true;
                string descAck = "";

                switch (bas.Cmd)
                {
                    // A write reply's structure is read from byte 20: GetData 0 gives timeout
                    // text, SetData 0 gives failure text, and anything else gives success text;
                    // none of these changes isSuccess.
                    case 0x0040:
                        Pack_Get_Setup setup = new Pack_Get_Setup();
                        FramDataHelper.RestoreObject(setup, frame, 20, false);
                        if (setup.GetData == 0)
                        {
                            descAck = "读取超时";
                        }
                        else if (setup.SetData == 0) //序列号 需要验证
                        {
                            descAck = "写入失败";
                        }
                        else
                        {
                            descAck = "写入成功";
                        }
                        break;
                    case 0x000E:
                        // The payload starts at byte 20, so a frame shorter than 20 bytes throws.
                        var newFrame = Calvonia.Commom.Communication.ToolsConn.SingleObj.SerialPortHelper.GetByteData(frame, 20, frame.Length - 20);
                        descAck = System.Text.Encoding.ASCII.GetString(newFrame);
                        break;
                    // The first four payload bytes, read as a UInt32, decide success, and any
                    // non-zero value counts as success; the whole payload, those bytes included,
                    // is also decoded as ASCII for descAck.
                    case 0x0013:
                        var newFrame1 = Calvonia.Commom.Communication.ToolsConn.SingleObj.SerialPortHelper.GetByteData(frame, 20, frame.Length - 20);

                        UInt32 one = BitConverter.ToUInt32(newFrame1, 0);

                        ack.isSuccess = one == 0 ? false : true;//注意这个特殊，定义是（1是成功，0失败）

                        descAck = System.Text.Encoding.ASCII.GetString(newFrame1);
                        break;
                    default:
                        break;
                }
                // When a reply has failed, the reported command is replaced with 0x40, whatever
                // command the reply carried.
                if (!ack.isSuccess)//二次获取
                {
                    bas.Cmd = 0x40;
                }

                // Every PACK_GET ack handled here is tagged CaseMonitor, and its readWriteCmd and
                // descAck are filled in.
                ack.command = ClientOperateCommand.CaseMonitor;
                ack.readWriteCmd = bas.Cmd;
                ack.descAck = descAck;
            }
        }
    }
}
