namespace DevOperate
{
    /// <summary>
    /// The texts the preset lock dialog shows.
    /// </summary>
    public partial class Result
    {
        public const string tips = "提示";
        public const string presetPoit = "预设点";
        public const string warning = "警告";
        public const string doing = "正在执行，请稍候";
        public const string failed = "失败";
        public const string success = "成功";
    }
}
