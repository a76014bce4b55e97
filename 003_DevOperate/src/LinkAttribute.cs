using System;

namespace DevOperate
{
    /// <summary>
    /// 可同步参数标签类
    /// </summary>
    public class LinkAttribute : Attribute
    {
        private Enum_LinkParam _param;

        /// <summary>
        /// 初始化一个可同步参数标签
        /// </summary>
        /// <param name="param"></param>
        public LinkAttribute(Enum_LinkParam param)
        {
            // Set only here. Param has no setter, so the tagged parameter stays fixed afterward.
            this._param = param;
        }

        /// <summary>
        /// 同步参数
        /// </summary>
        public Enum_LinkParam Param => _param;
    }
}
