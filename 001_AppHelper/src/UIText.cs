namespace AppHelper
{
    /// <summary>
    /// Panel titles the views set in their title bars.
    /// </summary>
    public static class UIText
    {
        public const string Delay = "Delay";
        public const string DEQ = "DEQ";
        public const string Compressor = "Compressor";
        public const string Extender = "Expander";
        public const string OutPutSetting = "Output Setting";
        public const string PEQ = "PEQ";
        public const string FIR = "FIR";
        /// <summary>Toast of a panel whose change the device's preset lock refuses.</summary>
        public const string PatchWriteProtected = "Current PATCH is write protected";
    }
}
