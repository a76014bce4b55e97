using System.Collections.Generic;

namespace DevOperate
{
    /// <summary>
    /// 参数连接模式容器
    /// </summary>
    public class LinkModelParam
    {
        /// <summary>
        /// 暴露模块
        /// </summary>
        public Enum_LinkModule module { get; set; }
        /// <summary>
        /// 暴露参数
        /// </summary>
        public List<Enum_LinkParam> Params { get; set; }
    }
}
