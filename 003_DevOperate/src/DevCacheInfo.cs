namespace DevOperate
{
    /// <summary>
    /// What a device preset save names: the slot, the preset's name and its stored id.
    /// </summary>
    public class DevCacheInfo
    {
        public int CurIndex { get; set; }

        public string CacheName { get; set; }

        public uint CurID { get; set; }
    }
}
