using System.Collections.Generic;

namespace DevOperate
{
    /// <summary>
    /// 设备接口定义
    /// </summary>
    public class DevInterface
    {
        public string Name { get; set; }

        public string Translation { get; set; }

        public string IsoLanguage { get; set; }

        public string DevImgPath { get; set; }

        public List<SubMenu> SubMenuData { get; set; }

        /// <summary>
        /// 此接口下的设备是否已连接
        /// </summary>
        public bool IsConnect { get; set; }
    }

    /// <summary>
    /// 设备类型菜单下的型号项
    /// </summary>
    public class SubMenu
    {
        public string SubMenuTransLationList { get; set; }

        public string Tranlationlist { get; set; }

        public string IsoLanguage { get; set; }

        public string Models { get; set; }
    }

    /// <summary>
    /// 系统设置
    /// </summary>
    public class SystemSet
    {
    }

    /// <summary>
    /// 设备联动方式
    /// </summary>
    public enum LinkMode
    {
        None,
        DVM
    }

    /// <summary>
    /// 预设锁定的项目，值为锁定字的位号
    /// </summary>
    public enum LockType
    {
        Input,
        Output,
        Route
    }

    /// <summary>
    /// 设备休眠状态
    /// </summary>
    public class DivSleepStatus
    {
    }

    /// <summary>
    /// 功放参数
    /// </summary>
    public class DevAMPPara
    {
    }

    /// <summary>
    /// 备份文件中的数据项
    /// </summary>
    public enum BackupDataType
    {
        Device,
        Preset,
        CurPreset,
        SpeakerConfig,
        AMPInfo,
        AMPSetting,
        GPIO,
        LimitGain,
        CustomerInfo,
        AutoStandby,
        ChannelConfig,
        FactoryName,
        MainGain,
        StandbyState,
        Link,
        DeviceName
    }

    /// <summary>
    /// 用户登录信息
    /// </summary>
    public class UserLogin
    {
    }

    /// <summary>
    /// 用户信息
    /// </summary>
    public class UserInfo
    {
    }

    /// <summary>
    /// 功放灵敏度
    /// </summary>
    public class SensitivityModel
    {
    }

    /// <summary>
    /// 面板锁定状态
    /// </summary>
    public class PanelLockModel
    {
    }

    /// <summary>
    /// 连接超时设置
    /// </summary>
    public class ConnTimeModel
    {
    }

    /// <summary>
    /// 摄像跟踪通用参数(第2版)
    /// </summary>
    public class CamTrackCommParamSetV2
    {
    }
}
