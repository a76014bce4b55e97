namespace DevOperate
{
    /// <summary>
    /// 网络接口json
    /// </summary>
    public class WebResult
    {
        /// <summary>
        /// 结果状态码
        /// </summary>
        public int result { get; set; }
    }
}
