namespace DevOperate.数据结构模型.Meeting
{
    /// <summary>
    /// Model ID of a meeting device.
    /// </summary>
    public enum DevType_Enum
    {
    }
}
