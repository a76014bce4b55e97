namespace DevOperate
{
    /// <summary>
    /// 配置类
    /// </summary>
    public class SysCfigParam
    {
        private string _CustomrId;

        /// <summary>
        /// 制造商名称对应的语言键
        /// </summary>
        public string FactoryNameKey
        {
            get;
            set;
        }

        /// <summary>
        /// 虚拟通道语言键
        /// </summary>
        public string VirtualNameKey
        {
            get;
            set;
        }

        /// <summary>
        /// 操作数据确认语句语言键
        /// </summary>
        public string OperatedVerificationKey
        {
            get;
            set;
        }

        /// <summary>
        /// 切换模式对应语言建
        /// </summary>
        public string AMPMatchKey
        {
            get;
            set;
        }

        /// <summary>
        /// 峰巡周期，以秒为单位
        /// </summary>
        public int peqSendTime
        {
            // Whole seconds, used as-is; nothing here rejects zero or negative values.
            get;
            set;
        }

        /// <summary>
        /// 是否启用心跳
        /// </summary>
        public bool Heartbeat
        {
            // Defaults to true, so a config file missing this entry keeps heartbeat enabled after
            // JSON deserialization.
            get;
            set;
        } = true;

        /// <summary>
        /// 验证函数是否可用的开关
        /// </summary>
        public bool VU
        {
            // Also defaults to true, so an absent value leaves this switch on.
            get;
            set;
        } = true;

        /// <summary>
        /// 日志等级
        /// </summary>
        public string LogLevel
        {
            get;
            set;
        }

        /// <summary>
        /// 用户身份，操作对象根据用户身份（等级）有让不同的权限
        /// </summary>
        public Enum_UserLevel UserLevel
        {
            // When unset, this takes the enum's zero value.
            get;
            set;
        }

        /// <summary>
        /// 自动升级判断类型
        /// </summary>
        public int UpdateType
        {
            get;
            set;
        }

        /// <summary>
        /// 是否启动AES性能统计
        /// </summary>
        public bool AESConsole
        {
            // Defaults to true, like Heartbeat and VU.
            get;
            set;
        } = true;

        /// <summary>
        /// 启动操作硬件时使用的密码
        /// </summary>
        public string OperatedPassword
        {
            get;
            set;
        }

        /// <summary>
        /// 连接超时
        /// </summary>
        public ConnTimeModel ConnTimeOut
        {
            // Null until assigned or loaded, so callers must check it before reading timeouts.
            get;
            set;
        }

        /// <summary>
        /// 默认语言
        /// </summary>
        public string DefaultLanguage
        {
            get;
            set;
        }

        /// <summary>
        /// 使用的语言
        /// </summary>
        public string Language
        {
            get;
            set;
        }

        /// <summary>
        /// 制造商
        /// </summary>
        public Enum_Company Company
        {
            get;
            set;
        }

        /// <summary>
        /// 使用的通讯连接
        /// </summary>
        public string ConnectionTypes
        {
            get;
            set;
        }

        /// <summary>
        /// 操作设备时是否需要验证
        /// </summary>
        public bool OperateVerify
        {
            // Defaults to true, so device operations need verification unless the config turns it
            // off.
            get;
            set;
        } = true;

        /// <summary>
        /// 程序名称
        /// </summary>
 
        public string ProgramName
        {
            get;
            set;
        }

        /// <summary>
        /// 客户Id
        /// </summary>
        public string CustomrId
        {
            // Plain pass-through to _CustomrId, with no validation on get or set.
            get { return this._CustomrId; }
            set { this._CustomrId = value; }
        }
    }
}
