using System.Collections.Generic;
using DevOperate;
using System.Collections.Concurrent;
using PeltaNix.Model;

namespace Mconsole.Commom.Communication
{
    /// <summary>
    /// 数据帧相关操作
    /// </summary>
    public class FrameOpr
    {

        #region 设备功能命令回询状态
        // 处理功能命令回询主机时的对应关系
        static ConcurrentDictionary<string, bool> dicDevCFunStatus = new ConcurrentDictionary<string, bool>();
        #endregion

        #region 构建数据帧
        public static void TbcurrAMPPata(DevMess dm, DevAMPPara dap)
        { }

        public static void GetDeviceFrame(DevRelatedInfo related, CFunIndex funIndex, byte presetIndex, Queue<DataFrame> dataFrameList, bool getPresetNames)
        { }

        /// <summary>
        /// 设置AMP自动静音状态
        /// </summary>
        /// <param name="related"></param>
        /// <param name="setEnable"></param>
        public static void SetAutoVU(DevRelatedInfo related, bool setEnable)
        { }
        /// <summary>
        /// 获取讲话优先链接信息
        /// </summary>
        /// <param name="related"></param>
        private static void GetChannelLinkFrame(DevRelatedInfo related)
        {
        }

        /// <summary>
        /// 获取讲话优先预设列表帧数据
        /// </summary>
        /// <param name="related"></param>
        public static void GetSpeakPresetFrame(DevRelatedInfo related)
        { }

        public static void DataReceive_ReadSpkPresetEvent(string key, SpeakPresetInfo obj)
        { }


        /// <summary>
        /// 获取设备常用参数
        /// </summary>
        /// <param name="related"></param>
        public static void StartGetAllParam(DevRelatedInfo related)
        { }


        /// <summary>
        /// 获取系统参数（温控时间校准）
        /// </summary>
        private static void GetSystemParam(DevRelatedInfo related)
        { }

        /// <summary>
        /// 获取网络设备参数
        /// </summary>
        /// <param name="related"></param>
        /// <param name="setEnable">即时生效标识</param>
        public static void GetNetDeviceParam(DevRelatedInfo related, bool setEnable)
        { }

        /// <summary>
        /// 获取预设锁
        /// </summary>
        /// <param name="related"></param>
        public static void GetPresetLock(DevRelatedInfo related)
        { }

        public static void GetAMPParam(DevRelatedInfo related)
        { }

        /// <summary>
        /// 读取摄像机参数
        /// </summary>
        /// <param name="related"></param>
        public static void GetMeetingParam(DevRelatedInfo related)
        {
        }

        /// <summary>
        /// 在线状态检测
        /// </summary>
        /// <param name="devRelated"></param>
        public static void OnlineTest(DevRelatedInfo devRelated)
        {
        }



        /// <summary>
        /// 在线检测广播（MC专用）
        /// </summary>
        public static void Broadcast(string key)
        {
        }

        /// <summary>
        /// 在线检测广播（MC专用）
        /// </summary>
        public static DataFrame Broadcast()
        {
            return null;
        }

        public static DataFrame FirForceEnd(DevRelatedInfo devRelated)
        {
            return null;
        }


        /// <summary>
        /// 获取预设数据
        /// </summary>
        /// <param name="related"></param>
        /// <param name="dataFrameList"></param>
        /// <param name="chanType"></param>
        /// <param name="presetNo"></param>
        public static void ReadFIR(DevRelatedInfo related, Queue<DataFrame> dataFrameList, Enum_Channel_Type chanType, byte presetNo)
        { }

        /// <summary>
        /// 构建数据帧
        /// </summary>
        /// <param name="related"></param>
        /// <param name="chn"></param>
        /// <returns></returns>
        public static Queue<DataFrame> GetWriteFirFrame(DevRelatedInfo related, string chn = null)
        {
            return null;
        }
        #endregion

        #region 
        public static byte[] UpdateAmToByte(DevRelatedInfo devRelated, object dataMode, bool isLast = false)
        {

            return null;
        }

       /// <summary>
       /// RestAll is used when the caller gives no function. Default values are copied into each
       /// call site at compile time, so changing this value takes effect only after the callers are
       /// rebuilt.
       /// </summary>
       public static DataFrame GetDataFromDevice(DevRelatedInfo devRelated, object dataMode, CFunIndex func = CFunIndex.RestAll)
        {
            return null;
        }
               
        public static bool CheckDevHasCFun(string key,CFunIndex funIndex)
        {
            return true;
        }

        /// <summary>
        /// 检查打包的功能命令==》是否在表里有注册
        /// </summary>
        /// <param name="proID"></param>
        /// <param name="funIndex"></param>
        /// <returns></returns>
        public static bool CheckProIdHasCFun(uint proID, CFunIndex funIndex)
        {
            return true;
        }


        /// <summary>
        /// 将DataMode 转成 DataFrame
        /// </summary>
        /// <param name="devRelated"></param>
        /// <param name="dataMode"></param>
        /// <param name="funIndex"></param>
        public static DataFrame BuildFrame_MC(DevRelatedInfo devRelated, object dataMode, CFunIndex funIndex)
        {
            return null;
        }


        public static void UpdateAm(DevRelatedInfo devRelated, object dataMode, CFunIndex func, bool isLast = false)
        { }

        public static void UpdateAm(DevRelatedInfo devRelated, object dataMode, Enum_AM_FUN funKey, bool isLast = false)
        { }


        public static void EnqueueDevFrame(DevRelatedInfo devRelated, DataFrame frameData)
        {
            // The device queue is found by devRelated.guid, so any other caller
            // that passes a key string must use the same format. A null devRelated throws here
            // when guid is read. isLast and isvu keep their false defaults on this path.
            FrameBuild.EnqueueDevFrame(devRelated.guid, frameData);
        }
        


        /// <summary>
        /// 添加到设备数据帧队列
        /// </summary>
        /// <param name="devRelated"></param>
        /// <param name="frames"></param>
        public static void EnqueueDevFrame(DevRelatedInfo devRelated, Queue<DataFrame> frames)
        {
        }

        /// <summary>
        /// A call with only devRelated and dataMode, or with a bool as the third argument, binds to
        /// this overload, because the other two UpdateAm overloads need a function value.
        /// </summary>
        public static void UpdateAm(DevRelatedInfo devRelated, object dataMode, bool isLast = false)
        { }

        public static void AddFrameToQueue(DevRelatedInfo devRelated, object dataMode, CFunIndex funIndex, bool isLast)
        {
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
        /// 向WEB端推送心跳帧（心跳命令要变）
        /// </summary>
        /// <param name="key"></param>
        public static void Heartbeat_Web(string key)
        { }

        /// <summary>
        /// 给WEB端发送数据
        /// </summary>
        /// <param name="devRelated"></param>
        /// <param name="obj"></param>
        public static void AddFrameForObject_Web(DevRelatedInfo devRelated, object obj)
        { }

        public static void AddFrameForObject_Web(DevRelatedInfo devRelated, string obj)
        { }
        #endregion
    }
}
