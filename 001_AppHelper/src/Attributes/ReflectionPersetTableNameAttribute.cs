using System;

namespace AppHelper
{
    /// <summary>
    /// 标记预设文件中以子表(列表或嵌套对象)保存的属性
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ReflectionPersetTableNameAttribute : Attribute
    {
    }
}
