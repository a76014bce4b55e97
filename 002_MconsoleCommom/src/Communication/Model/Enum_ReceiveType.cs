namespace Mconsole.Commom.Communication.Model
{
    /// <summary>
    /// Starts at 1, so the default value 0 names neither member.
    /// </summary>
    public enum Enum_ReceiveType
    {
        /// <summary>
        /// 走Mconsole协议
        /// </summary>
        Mconsole = 1,
        /// <summary>
        /// websocket(跳过NetDev)
        /// </summary>
        Web,
    }
}
