using System;

namespace DevOperate
{
    /// <summary>
    /// 升级帧
    /// </summary>
    public class UpdateFrame : DataFrame, ICloneable
    {
        /// <summary>
        /// 指令功能号
        /// </summary>
        public CFunIndex FunIndex { get; set; }

        /// <summary>
        /// 延时
        /// </summary>
        public int Delay { get; set; }

        /// <summary>
        /// 对象拷贝
        /// </summary>
        /// <returns></returns>
        public object Clone() => MemberwiseClone();
    }
}
