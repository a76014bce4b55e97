namespace DevOperate
{
    /// <summary>
    /// A device's network address as the IP setting sends it: address, subnet mask and gateway.
    /// </summary>
    public class IPParam
    {
        public string IPAdrees { get; set; }
        public string Subnet { get; set; }
        public string Dgatway { get; set; }
    }
}
