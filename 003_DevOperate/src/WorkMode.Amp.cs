namespace DevOperate
{
    /// <summary>
    /// The work modes as flags of Mode (bridge and ground may be set together); a WorkMode stands for
    /// its Mode where a number is compared.
    /// </summary>
    public partial class WorkMode
    {
        public const uint GeneralMode = 0;
        public const uint BridgeMode = 1;
        public const uint GroundMode = 2;

        public static implicit operator uint(WorkMode mode) => mode.Mode;
    }

    public partial class ProAMPOutMode
    {
        /// <summary>The output mode as the voltage tables are keyed (normal, bridge, parallel).</summary>
        public static explicit operator Enum_MaxUIType(ProAMPOutMode mode) => (Enum_MaxUIType)(mode?.Mode?.Mode ?? 0);
    }
}
