/*
 * Settings for one link: a name, its ConnType, a network address and port, and a serial port name,
 * rate and data bits.
 */
namespace PeltaNix.Model;

public class ConnInfoModel
{
    public string Name
    {
        get; set;
    }

    public ConnType ConnectType
    {
        get; set;
    }

    public int NetPort
    {
        get; set;
    }

    public string IP
    {
        get; set;
    }

    public string PortName
    {
        get; set;
    }
    public int BudeRate
    {
        get; set;
    }

    public int DataBits
    {
        get; set;
    }
}
