/*
 * Connection kinds with fixed values: SerialPort 0, USB 1, TCP 2, UDP 3.
 */
namespace PeltaNix.Model
{
    /// <summary>
    /// 连接方式
    /// </summary>
    public enum ConnType
    {
        SerialPort = 0,
        USB = 1,
        TCP = 2,
        UDP = 3,
    }
}
