/*
 * Device connection kinds, fixed at UDP = 4 and TCP = 5.
 */
namespace Mconsole.Commom.Communication
{
    /// <summary>
    /// 指的连接的后台(device)所使用的通讯方式
    /// </summary>
    public enum ConnectionType
    {
        UDP = 4,
        TCP = 5,
    }
}
