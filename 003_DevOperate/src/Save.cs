namespace DevOperate
{
    /// <summary>
    /// 保存设备的参数实体类
    /// </summary>
    public class Save
    {
    }
}
