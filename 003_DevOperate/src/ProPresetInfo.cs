namespace DevOperate
{
    /// <summary>
    /// 预设信息：启动预设、有效标志和当前预设，与 ProPresetInfo25Q64 同一结构
    /// </summary>
    public class ProPresetInfo : ProPresetInfo25Q64
    {
    }
}
