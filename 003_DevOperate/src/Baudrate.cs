using AppHelper.Attributes;
using System;

namespace DevOperate
{
    /// <summary>
    /// .. serial mode
    /// </summary>
    public class Baudrate : ICloneable
    {
        /// <summary>
        /// 串口号
        /// </summary>
        public readonly uint comNo;

        /// <summary>
        /// 波特率
        /// </summary>
        public uint Baud { get; set; }


        /// <summary>
        /// 克隆的接口
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            // MemberwiseClone also carries comNo across, which is the only way a copy gets it,
            // since a readonly field cannot be assigned after construction.
            return MemberwiseClone();
        }

    }
}
