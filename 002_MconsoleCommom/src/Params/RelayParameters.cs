namespace Mconsole.Commom.Params
{
    /// <summary>
    /// What a backup service is asked for: the kind of work (Title), the file (Path) and the device
    /// (SerialPort, its guid for a local device).
    /// </summary>
    public class RelayParameters
    {
        public string Title { get; set; }

        public string Path { get; set; }

        public string SerialPort { get; set; }
    }
}
