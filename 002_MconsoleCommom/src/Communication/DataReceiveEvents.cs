/*
 * Delegate types for the events raised when device data arrives or is sent. Every device event
 * carries the key of the device it concerns and, where the reply holds one, its decoded value.
 */
using DevOperate;

namespace Mconsole.Commom.Communication
{
    // DataReceive 所发事件的委托：key 为收到数据的设备键

    public delegate void RecEvents(string key);

    public delegate void NewEvents(string key);

    /// <summary>
    /// 应答：err 为设备回的错误码（0 为成功）
    /// </summary>
    public delegate void AckEvents(string key, uint err);

    /// <summary>
    /// Here channel is a number, while ReadChannelGainEvents passes the channel as text.
    /// </summary>
    public delegate void FirGetEvents(string key, uint channel);

    /// <summary>
    /// data is one coefficient chunk, with its preset, channel and chunk numbers.
    /// </summary>
    public delegate void FirGetDataEvents(string key, FIRDataSet data);

    public delegate void ReadChannelGainEvents(string key, string channel);

    public delegate void VuEvents(string key);

    public delegate void TemperatureEvent(string key);

    public delegate void ReadNameEvents(string key, string name);

    public delegate void ReadFactoryNameEvents(string key, string name);

    public delegate void ReadPasswordEvents(string key, string password);

    public delegate void ReadCamTrackCommParamFunc(string key);

    public delegate void ReadJointTestParamFunc(string key);

    public delegate void ReadCameraTrackMicFunc(string key);

    public delegate void ReadRemoteCtrlFunc(string key);

    /// <summary>
    /// result, and status in the next delegate, is the single byte the device replied with.
    /// </summary>
    public delegate void PresetLockEvents(string key, byte result);

    public delegate void DeviceLockGetStatusEvents(string key, byte status);

    public delegate void DeviceLockSetEvents(string key, byte result);

    public delegate void DeviceUnLockAckEvents(string key, DeviceLock_UnlockAck unLockAck);

    // SpecifiedDevice 的收发事件

    public delegate void DataRecievedEventHandler(object sender, DataRecievedEventArgs args);

    /// <summary>
    /// Carries the raw bytes of an outgoing frame.
    /// </summary>
    public delegate void DataSendEventHandler(byte[] data);

    /// <summary>
    /// DataSend.ModAddr 所报的模块地址（尚无发送方填写）
    /// </summary>
    public class DataModuleAddr
    {
    }
}
