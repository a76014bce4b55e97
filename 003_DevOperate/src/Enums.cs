namespace DevOperate
{
    /// <summary>
    /// 通道联动的参数
    /// </summary>
    public enum Enum_LinkParam
    {
        Gain,
        Mute,
        Phase,
        Bypass,
        Frequency,
        Type,
        Q,
        Impedance,
        AttackThrd,
        TargetThrd,
        Ratio,
        Attack,
        Release,
        Thrd,
        Hold,
        Knee,
        Time,
        Name,
        AmpParam
    }

    /// <summary>
    /// 联动所属的模块
    /// </summary>
    public enum Enum_LinkModule
    {
        Input,
        Output
    }

    /// <summary>
    /// 旁通/开关状态变化的来源
    /// </summary>
    public enum Enum_Bypass_Type
    {
        ON,
        BypassBtn,
        Dyn,
        Gate,
        Polarity,
        Pad,
        Delay,
        启用,
        关闭
    }

    /// <summary>
    /// 延时显示单位，设备内部以毫秒计
    /// </summary>
    public enum Enum_DelayUnit
    {
        Ms,
        Milliseconds = Ms,
        M,
        In,
        CmT20,
        CmT10
    }

    /// <summary>
    /// 连接方式
    /// </summary>
    public enum Enum_ConnectType
    {
        Serial,
        USB,
        Network,
        DataReturn,
        wifi,
        usb,
        Uart,
        TCP
    }

    /// <summary>
    /// 用户级别，数值越大权限越高
    /// </summary>
    public enum Enum_UserLevel
    {
        User,
        Admin,
        Factory
    }

    /// <summary>
    /// 设备类别
    /// </summary>
    public enum Enum_Device_Type
    {
        MC,
        WEB
    }

    /// <summary>
    /// 输入源类别
    /// </summary>
    public enum Enum_SourceType
    {
        SourceGroupInput,
        SourceGroupOutput
    }

    /// <summary>
    /// 功放参数的换算类别
    /// </summary>
    public enum Enum_AMPParam
    {
        Power,
        Voltage,
        ElectricCurrent,
        dBu,
        Impedance
    }

    /// <summary>
    /// 测试信号类别
    /// </summary>
    public enum Enum_InputSignalType
    {
        SineWave,
        PinkNoise,
        WhiteNoise
    }

    /// <summary>
    /// 功放最大电压/电流的计算方式
    /// </summary>
    /// <summary>
    /// 功放模块型号(ModuleTable)；设备未给出数值，按首次出现的次序
    /// </summary>
    public enum Enum_Model
    {
        DA3013,
        DA3022,
        DA3024,
        DA3048,
        DA3044,
        DA3046,
        DA3088
    }

    /// <summary>
    /// 模块轨道；按首次出现的次序
    /// </summary>
    public enum Enum_ModelModule
    {
        轨道A,
        轨道B
    }

    /// <summary>
    /// 扬声器处理模块(与 DevMess 的 *_Spk_List 对应)
    /// </summary>
    public enum Enum_SpeakerType
    {
        Gain,
        Delay,
        Hlpf,
        PEQ,
        Comp,
        FIR
    }

    public enum Enum_MaxUIType
    {
        Normal,
        Bridge,
        Parallel
    }

    /// <summary>
    /// 厂商
    /// </summary>
    public enum Enum_Company
    {
        Default
    }

    /// <summary>
    /// 设备具备的功能
    /// </summary>
    public enum Enum_DevFunc
    {
        None
    }
}
