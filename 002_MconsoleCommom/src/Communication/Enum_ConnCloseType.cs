namespace Mconsole.Commom.Communication
{
    /// <summary>
    /// None comes first, so it is the value before any close is recorded.
    /// </summary>
    public enum Enum_ConnCloseType
    {
        /// <summary>
        /// 默认值
        /// </summary>
        None,
        /// <summary>
        /// 异常断开
        /// </summary>
        Error,
        /// <summary>
        /// 主动断开
        /// </summary>
        Initiative
    }
}
