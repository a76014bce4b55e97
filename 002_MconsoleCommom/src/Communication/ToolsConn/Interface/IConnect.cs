using DevOperate;

namespace Mconsole.Commom.Communication.ToolsConn.Interface
{
    /// <summary>
    /// DataSending reports its outcome as a bool, so callers must check the return value to learn
    /// whether the send failed.
    /// </summary>
    public interface IConnect
    {
        #region 建立连接
        /// <summary>
        /// 关闭连接
        /// </summary>
        void CloseConn();
        /// <summary>
        /// 获取连接结果
        /// </summary>
        /// <returns></returns>
        bool GetConnStatus();
        /// <summary>
        /// 作为内部使用,用于判断，是否需要设备在线检测
        /// </summary>
        /// <returns></returns>
        void SetConnStatus(bool state);
        #endregion

        /// <summary>
        /// 发送数据
        /// </summary>
        /// <param name="Data"></param>
        /// <returns></returns>
        bool DataSending(DataFrame data);
    }
}
