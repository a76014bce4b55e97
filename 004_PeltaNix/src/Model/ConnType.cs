namespace PeltaNix.Model;

/// <summary>
/// Link kind; ScanNetDevice reports TCPServer for TCP and UDPServer for any other.
/// </summary>
public enum ConnType
{
    SerialPort,
    USB,
    TCP,
    UDP,

}
