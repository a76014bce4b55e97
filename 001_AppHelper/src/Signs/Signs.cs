namespace AppHelper.Signs
{
    /// <summary>
    /// 序列化文本用的分隔符
    /// </summary>
    public static class Signs
    {
        /// <summary>
        /// 名称与值的分隔符 (unit separator)
        /// </summary>
        public static readonly char _31Sign = (char)31;
        /// <summary>
        /// 名称与值的分隔符 (group separator)
        /// </summary>
        public static readonly char TittleSign = (char)29;
    }
}
