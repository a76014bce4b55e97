using AppHelper;
using DevOperate;
using PeltaNix.Model;

namespace TeltaRex.Helper
{
    /// <summary>
    /// Reads reply blocks of the tool link, laid out as DataAnalysis builds its frames, and checks
    /// acknowledgements.
    /// </summary>
    public class FramDataHelper
    {
        /// <summary>
        /// Fills obj from the frame's payload.
        /// </summary>
        public static void RestoreObject<T>(T obj, byte[] frame, int offset, bool IsNet)
        {
            DataAnalysis.RestoreObject(obj, frame, offset, IsNet);
        }

        /// <summary>
        /// Logs an acknowledgement that reports an error (ErrType 1 to 6, see Ack).
        /// </summary>
        public static void CheckAck(Ack ack, string ip, string key, byte[] frame)
        {
            if (ack == null || ack.ErrType == 0)
            {
                return;
            }
            LogHelper.Info.AddLogStr($"设备 {key} {ip} 应答错误 ErrType={ack.ErrType}: {CCommon.ByteToString(frame, frame.Length)}", LogLevel.Warn);
        }
    }
}
