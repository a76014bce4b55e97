using DevOperate;
using DevOperate.Interfaces;

namespace Mconsole.Commom.Interface
{
    /// <summary>
    /// Every check returns an IResult, so callers read the outcome from it.
    /// </summary>
    public interface ICustomerVerify
    {
        /// <summary>
        /// 给予对话框窗口的专用版，目的是给予消息委员会进程时安全传递变量且能显示错误信息
        /// </summary>
        /// <param name="value"></param>
        IResult VerifyForDialogWindow(string softwareId, string deviceId);

        /// <summary>
        /// 给予对话框窗口的专用版，用于读取文件配置后，再进行校验
        /// </summary>
        /// <param name="value"></param>
        /// <param name="path">配置文件的路径</param>
        IResult FileVerifyForDialogWindow(string deviceId, string path);
        /// <summary>
        /// The overloads taking INetDev use the device object in place of a plain device ID string.
        /// </summary>
        IResult FileVerify(INetDev NetDev, string path);
        /// <summary>
        /// This is the dialog-window variant of FileVerify, like the other ForDialogWindow methods.
        /// </summary>
        IResult FileVerifyForDialogWindow(INetDev NetDev,  string path);
        /// <summary>
        /// 按照“软件ID”以及“设备ID”进行验证
        /// </summary>
        /// <param name="softwareId"></param>
        /// <param name="deviceId"></param>
        /// <returns></returns>
        IResult Verify(string softwareId, string deviceId);
        /// <summary>
        /// 按照软件检测器 + 设备激活信息 进行验证
        /// </summary>
        /// <param name="NetDev"></param>
        /// <param name="deviceId"></param>
        /// <returns></returns>
        IResult Verify(INetDev NetDev, string deviceId);
    }
}
