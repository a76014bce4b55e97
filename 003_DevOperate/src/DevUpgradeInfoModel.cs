using System;

namespace DevOperate
{    
    /// <summary>
    /// 数字项基类
    /// </summary>
    public class ItemNumberBase : Prism.Mvvm.BindableBase
    {
        private string _proname;

        /// <summary>
        /// 项目名称
        /// </summary>
        public string ProName
        {
            get { return _proname; }
            // SetProperty stores the value and raises PropertyChanged only when it differs from
            // the current one, so WPF bindings refresh only on real changes.
            set { SetProperty(ref _proname, value); }
        }
    }

    /// <summary>
    /// 数字无符号实体类
    /// </summary>
    public class ItemUint: ItemNumberBase
    {
        private uint _value;

        /// <summary>
        /// 值
        /// </summary>
        public uint Value
        {
            get { return _value; }
            // Same change rule as ProName. The range is 0 to uint.MaxValue, so negative input must
            // be handled before assignment.
            set { SetProperty(ref _value, value); }
        }
    }

    /// <summary>
    /// 设备升级信息实体类
    /// </summary>
    public class DevUpgradeInfoModel
    {
        /// <summary>
        /// 主机硬件名
        /// </summary>
        public string DeviceName { get; set; }

        /// <summary>
        /// 主机硬件版本
        /// </summary>
        public string Version { get; set; }

        /// <summary>
        /// 连接类型
        /// </summary>
        public Enum_ConnectType ConnType { get; set; }

        /// <summary>
        /// 网络信息
        /// </summary>
        public NetDev NetInfo { get; set; }

        /// <summary>
        /// 模式
        /// </summary>
        public BaseMode BaseMode { get; set; }
    }
}
