using AppHelper;
using AppHelper.Attributes;
using AppHelper.Extenders;

namespace DevOperate
{
    /// <summary>
    /// 搜索响应
    /// </summary>
    public class CH9121_SearchResponseModel
    {
        /// <summary>
        /// 设备IP地址
        /// </summary>
        [ByteData(1), Length(4)]
        public byte[] IP { get; set; }
        /// <summary>
        /// 设备类型名
        /// </summary>
        [ByteData(2)]
        public byte[] Device { get; set; }
        /// <summary>
        /// 保留
        /// </summary>
        [ByteData(3)]
        public byte[] CPU_Ver { get; set; }
    }

}
