using System.Runtime.InteropServices;

namespace Mconsole.Commom.Communication.NetworkModule.CT_AES
{
    /// <summary>
    /// 数据接收回调：libctAesApi 把收到的一包数据及其长度交给上层（Ct_Aes.CallbackFunction）
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void CtApiRecvCallback([MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)] byte[] data, uint dataLen);
}
