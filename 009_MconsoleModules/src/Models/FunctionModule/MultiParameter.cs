using DevOperate;

namespace Mconsole.Modules.Models.FunctionModule
{
    /// <summary>
    /// 采集参数打印日志使用
    /// </summary>
    public class MultiParameter
    {
        /// <summary>
        /// 模块类型
        /// </summary>
        public Enum_FunctionType FunctionType { get; set; }
        /// <summary>
        /// 实体Tag
        /// </summary>
        public object Tag { get; set; }
    }
}
