namespace DevOperate
{
    /// <summary>
    /// Keys under which the function models report a changed device block.
    /// </summary>
    public static class DevConstants
    {
        public const string AGC = "AGC";
        public const string ANC_Channel = "ANC_Channel";
        public const string AutoMix_In_Set = "AutoMix_In_Set";
        public const string Channel_Name_Set = "Channel_Name_Set";
        public const string Compressor_Item = "Compressor_Item";
        public const string Delay = "Delay";
        public const string Expander_Item = "Expander_Item";
        public const string Mixer = "Mixer";
        public const string RouterBypass = "RouterBypass";
    }
}
