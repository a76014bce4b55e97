namespace DevOperate
{
    /// <summary>
    /// The texts the meeting screens show for a pairing step.
    /// </summary>
    public partial class Result
    {
        /// <summary>配对进行中</summary>
        public const string onPairing = "配对中";
        /// <summary>与设备的连接失败</summary>
        public const string netInterfaceFail = "网络接口失败";
        /// <summary>配对超时，未取得结果</summary>
        public const string getInterfaceFail = "获取接口失败";
    }
}
