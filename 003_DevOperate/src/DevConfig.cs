namespace DevOperate
{
    /// <summary>
    /// The current device's preset bookkeeping on the PC: the stored id of each of its 12 preset
    /// slots (0 = empty), its identifier, the slot recalled last and that slot's time.
    /// </summary>
    public class DevConfig
    {
        public static DevConfig Current { get; set; } = new DevConfig();

        public uint[] DevPresets { get; } = new uint[12];

        public string DevUniqueID { get; set; }

        public ushort DevLastUsePreset { get; set; }

        public uint DevLightTime { get; set; }
    }
}
