namespace DevOperate
{
    /// <summary>
    /// How channel settings are applied: to all channels, by hand, or by copying (a ComboxItem's byte value).
    /// </summary>
    public static class Enum_ChannelMode
    {
        public const byte AllChannel = 0;
        public const byte ManChannel = 1;
        public const byte CopyChannel = 2;
    }
}
