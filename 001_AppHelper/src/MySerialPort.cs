using System.IO.Ports;

namespace AppHelper
{
    /// <summary>
    /// 全局串口
    /// </summary>
    public class MySerialPort : SerialPort
    {
    }
}
