/*
 * A parameter of type T, tagged with its channel type and its channel text.
 */
namespace DevOperate.Interfaces
{
    /// <summary>
    /// 按通道类型保存的一项参数
    /// </summary>
    public interface IAudio<T>
    {
        Enum_Channel_Type Type { get; set; }
        T Parameter { get; set; }
        string Channel { get; set; }
    }
}
