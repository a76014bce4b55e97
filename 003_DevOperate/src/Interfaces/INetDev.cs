namespace DevOperate.Interfaces
{
    /// <summary>
    /// A network device as the customer ID checks see it: its address, type and software ID.
    /// </summary>
    public interface INetDev
    {
        string IpAddress { get; }

        Enum_Device_Type DeviceType { get; }

        string UCSOF { get; }
    }
}
