namespace DevOperate
{
    /// <summary>
    /// The parameter blocks a page sends to the device.
    /// </summary>
    public enum Enum_Pro
    {
        Delay,
        AutoStandby
    }
}
