/*
 * Declares the contract for a device connection: connect, send a DataFrame, close, read or set the
 * connection status and get its ConnInfoModel, plus delegate types for received-data and sent-data
 * events.
 */
using DevOperate;
using System;
using PeltaNix.Model;

namespace PeltaNix
{
    /// <summary>
    /// 用于接收数据处理
    /// </summary>
    public delegate void DataRecievedEventHandler(object sender, DataRecievedEventArgs args);
    public delegate void DataSendEventHandler(object sender, EventArgs args);
    public interface IConnect
    {
        /// <summary>
        /// 开启连接
        /// </summary>
        bool Connect();

        /// <summary>
        /// 数据发送
        /// </summary>
        bool DataSending(DataFrame data);
        /// <summary>
        /// 断开关闭
        /// </summary>
        void CloseConn();

        bool GetConnStatus();

        void SetConnStatus(bool state);
        ConnInfoModel GetConnInfo();
    }
}
