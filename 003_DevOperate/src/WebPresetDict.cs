namespace DevOperate
{
    /// <summary>
    /// web请求参数
    /// </summary>
    public class WebPresetDict
    {
    }
}
