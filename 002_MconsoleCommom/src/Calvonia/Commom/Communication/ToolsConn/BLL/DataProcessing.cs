/*
 * Decodes device reply frames, chosen by a message key, and reports them as Ack objects through
 * DevWriteBack_Event. DataAnalysis first reads the header with FramDataHelper.GetBaseMode and
 * drops frames that fail VerifyKey. It then splits the module index into MIndex and
 * SetDefenceModel and hands the frame to one of three private handlers by key. Device info and
 * device name replies also raise AddDevice_Event, and speech replies that are not writes raise
 * Reissue_Event. Each Ack copies Upgrading into UpgradeFlag, so callers set that field before
 * passing frames in. Exceptions raised while a frame is processed are caught inside DataAnalysis
 * and dropped.
 */
using Calvonia.Commom.Communication.ToolsConn.Helper;
using System;
using System.Linq;
using System.Text;

namespace Calvonia.Commom.Communication.ToolsConn.BLL
{
    public class DataProcessing : IDisposable
    {
        /// <summary>
        /// 对应底层广播
        /// </summary>
        public event Action<object> Broadcast_Event;
        public event Action<string, string, DevOperate.BaseMode> AddDevice_Event;
        /// <summary>
        /// 获取、修改设备状态，回写数据到客户端
        /// </summary>
        public event Action<object> DevWriteBack_Event;

        public event Action Reissue_Event;

        /// <summary>
        /// Copied into UpgradeFlag on every Ack the handlers build, so it applies to frames
        /// processed after it is changed.
        /// </summary>
        public bool Upgrading = false;
        #region 资源回收
        /// <summary>
        /// 资源回收
        /// </summary>
        public void Dispose()
        {

        }
        #endregion

        #region 数据解析
        /// <summary>
        /// 解析设备数据
        /// </summary>
        /// <param name="key"></param>
        /// <param name="frame"></param>
        public void DataAnalysis(string key, byte[] frame)
        {
            try
            {
                DevOperate.BaseMode baseModel = new DevOperate.BaseMode();
                ushort mindex = 0;
                // IsNet is true only for the PL_FUN_ACK_GET and PL_FUN_DEVNAME_GET keys, so only
                // those headers are byte-swapped; a PL_FUN_DEV_INFO_GET header is read in host
                // order.
                FramDataHelper.GetBaseMode(baseModel, ref mindex, frame, key == DevOperate.EServertoClient.PL_FUN_ACK_GET.ToString() || key == DevOperate.EServertoClient.PL_FUN_DEVNAME_GET.ToString());

                //关键字检验比较
                if (baseModel.VerifyKey() == false)
                {
                    // A frame that fails the key check is dropped with no Ack and no event.
                    return;
                }

                //大于一字节是模块密码处理
                if (mindex > 0xFF)
                {
                    //纯密码
                    if ((mindex & 0xF000) == 0xF000)
                    {
                        // Reached only when the index is above 0xFF; a value whose top four bits
                        // are all set, such as 0xF012, is treated as password-only and produces
                        // nothing.
                        return;
                    }
                    // A two-byte index is split by byte: 0x0305 gives MIndex 5 and SetDefenceModel
                    // 3.
                    baseModel.MIndex = (byte)(mindex & 0x00FF);//基础数值，Index是设备枚举值，用于获取设备对象
                    baseModel.SetDefenceModel = (byte)((mindex & 0xFF00) >> 8);
                }
                else
                {
                    // A one-byte index is used as it is, and SetDefenceModel is set to 1.
                    baseModel.MIndex = (byte)mindex;//基础数值，Index是设备枚举值，用于获取设备对象
                    baseModel.SetDefenceModel = 1;//com没有用到
                }


                #region  标签解析处理中心
                // Each case passes offset 10 and compares the key again with the enum name, so
                // IsNet is true whenever that name equals the case label; any other key reaches
                // default and raises nothing.
                switch (key)
                {
                    case "PL_FUN_ACK_GET":
                        PL_FUN_ACK_GET(baseModel, key, frame, 10, key == DevOperate.EServertoClient.PL_FUN_ACK_GET.ToString());
                        break;

                    case "PL_FUN_DEV_INFO_GET":
                        PL_FUN_DEV_INFO_GET(baseModel, key, frame, 10, key == DevOperate.EServertoClient.PL_FUN_DEV_INFO_GET.ToString());
                        break;

                    case "PL_FUN_DEVNAME_GET":
                        PL_FUN_DEVNAME_GET(baseModel, key, frame, 10, key == DevOperate.EServertoClient.PL_FUN_DEVNAME_GET.ToString());
                        break;



                    default:
                        { }
                        break;

                }
                #endregion

            }
            catch (Exception ex)
            {
            }
        }
        #endregion



        /// <summary>
        /// 对客户端回写
        /// </summary>
        private void PL_FUN_ACK_GET(DevOperate.BaseMode baseModel, string key, byte[] frame, int offset, bool IsNet = false)
        {
            try
            {
                // The sub-command is a 4-byte value read at byte 16 and cast directly to
                // ServerGetCmdEnum; values with no matching member reach default and are ignored.
                uint gcmd = Calvonia.Commom.Communication.ToolsConn.Helper.ConvertHelper.ByteToUint(frame, 16);
                DevOperate.ServerGetCmdEnum cmd = (DevOperate.ServerGetCmdEnum)gcmd;
                switch (cmd)
                {
                    // Only replies whose header Cmd is 0x40 produce an Ack here; any other Cmd
                    // raises Reissue_Event, if it has subscribers, so the caller can send again.
                    case DevOperate.ServerGetCmdEnum.speechCmd:
                        //列表的按钮控制  
                        //如果不对应执行是界面操作和EtpData数据解析问题
                        if (baseModel.Cmd == 0x40)// 底层写入命令
                        {
                            // The setup structure is read from offset + 4, which is byte 14 for
                            // the offset of 10 passed by DataAnalysis.
                            DevOperate.Pack_Get_Setup setup = new DevOperate.Pack_Get_Setup();
                            FramDataHelper.RestoreObject(setup, frame, offset + 4, IsNet);
                            if (setup.GetData == 0xff)
                            {
                                // A GetData of 0xff ends processing, with no Ack and no reissue.
                                return;
                            }

                            // Pairs the sub-command, as id, with setup.Index reinterpreted as a
                            // ServerGetCmdEnum, and carries SetData as the value.
                            DevOperate.CmdOperateData operateData = new DevOperate.CmdOperateData()
                            {
                                id = (Enum)Enum.ToObject(typeof(DevOperate.ServerGetCmdEnum), gcmd),
                                cmd = (Enum)Enum.ToObject(typeof(DevOperate.ServerGetCmdEnum), setup.Index),
                                data = setup.SetData
                            };

                            //回写客户端
                            DevOperate.Ack ack = new DevOperate.Ack();
                            ack.addr = null;//不能这样用，在业务层添加解析ip，多键监听，好重新执行发送
                            ack.data = operateData;
                            ack.msgFlag = true;
                            ack.UpgradeFlag = Upgrading;
                            ack.command = DevOperate.ClientOperateCommand.Operate;//CaseMonitor是直接使用数据库解析，current是用普通数据解析;
                            // Raised without a null check, here and in the other handlers, so a
                            // subscriber must be attached before frames arrive; without one the
                            // call throws and the frame is discarded by a catch.
                            DevWriteBack_Event(ack);

                        }
                        else
                        {
                            //广播后，重新发送
                            if (Reissue_Event != null)
                                Reissue_Event();
                        }

                        break;

                    case DevOperate.ServerGetCmdEnum.softwareVCmd:
                        {
                            var valueFrame = frame;
                            // For network frames the bytes from index 16 onward are swapped in
                            // pairs in a copy, so the caller's array stays unchanged; bytes A B C
                            // D become B A D C, and a final odd byte stays where it is.
                            if (IsNet)
                            {
                                valueFrame = (byte[])frame.Clone();//复制一份出来
                                                                   //高低字节顺序交换
                                for (int i = 16; i + 1 < frame.Length; i = i + 2)
                                {
                                    byte exit = valueFrame[i];
                                    valueFrame[i] = valueFrame[i + 1];
                                    valueFrame[i + 1] = exit;
                                }
                            }

                            // The version text is every byte after index 16, decoded as ASCII; a
                            // frame shorter than 16 bytes throws here and the catch drops it.
                            byte[] newFrame = new byte[frame.Length - 16];
                            Array.Copy(valueFrame, 16, newFrame, 0, newFrame.Length);

                            //回写客户端
                            DevOperate.Ack ack = new DevOperate.Ack();
                            ack.res = 0;
                            ack.id = null;
                            ack.addr = null;
                            ack.data = System.Text.Encoding.ASCII.GetString(newFrame);
                            ack.msgFlag = true;
                            ack.UpgradeFlag = Upgrading;

                            ack.command = DevOperate.ClientOperateCommand.DeviceVersion;
                            DevWriteBack_Event(ack);
                        }
                        break;

                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Fills Dev_Default_Param2 field by field from byte 10, announces the device by address
        /// and name through AddDevice_Event, and sends the whole structure back with command
        /// current.
        /// </summary>
        private void PL_FUN_DEV_INFO_GET(DevOperate.BaseMode baseModel, string key, byte[] frame, int offset, bool IsNet = false)
        {
            DevOperate.Dev_Default_Param2 data = new DevOperate.Dev_Default_Param2();
            FramDataHelper.RestoreObject(data, frame, offset, IsNet);

            if (AddDevice_Event != null)
                AddDevice_Event(baseModel.AddrAsStr, data.DevName, baseModel);

            //回写客户端
            DevOperate.Ack ack = new DevOperate.Ack();
            ack.addr = baseModel.AddrAsStr;
            ack.data = data;
            ack.msgFlag = true;
            ack.UpgradeFlag = Upgrading;

            ack.command = DevOperate.ClientOperateCommand.current;
            DevWriteBack_Event(ack);
        }

        private void PL_FUN_DEVNAME_GET(DevOperate.BaseMode baseModel, string key, byte[] frame, int offset, bool IsNet = false)
        {
            // The payload comes from DevOperate.CT.ConvertStringToObject, called with position 64
            // and the IsNet flag; its DevName feeds AddDevice_Event, and the object itself goes
            // back in an Ack with command RuningStatus.
            var data = DevOperate.CT.ConvertStringToObject(frame, 64, IsNet);
            if (AddDevice_Event != null)
                AddDevice_Event(baseModel.AddrAsStr, data.DevName, baseModel);

            DevOperate.Ack ack = new DevOperate.Ack();
            ack.addr = baseModel.AddrAsStr;
            ack.data = data;
            ack.msgFlag = true;
            ack.UpgradeFlag = Upgrading;

            ack.command = DevOperate.ClientOperateCommand.RuningStatus;
            DevWriteBack_Event(ack);
        }
    }
}
