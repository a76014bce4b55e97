namespace PeltaNix.Model;

/// <summary>
/// Link kind; ScanNetDevice reports TCPServer for TCP and UDPServer for any other.
/// The names the tool's settings and screens use stand for the link they open: Serial is the
/// serial port, Usb the USB link, Tcp, Net and IP the TCP link, DataReturn the UDP link. Bluetooth,
/// WIFI, BLE, BTE and TcpServer are kinds the settings keep but ConnHelper opens no link for.
/// </summary>
public enum ConnType
{
    SerialPort,
    USB,
    TCP,
    UDP,
    Bluetooth,
    WIFI,
    BLE,
    BTE,
    TcpServer,
    Serial = SerialPort,
    Usb = USB,
    Tcp = TCP,
    Net = TCP,
    IP = TCP,
    DataReturn = UDP,
}
