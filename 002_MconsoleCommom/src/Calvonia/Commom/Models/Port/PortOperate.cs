using System;
using System.IO.Ports;
using System.Net.Sockets;

namespace Calvonia.Commom.Models.Port
{
    public enum PortType
    {
        SERIAL,
        TCPCLIENT
    }

    /// <summary>
    /// The port a controller frame goes out on: a serial port (name, baud rate) or a TCP server
    /// (address, port).
    /// </summary>
    public class PortConfigModel
    {
        public PortType PortType { get; set; }

        public string PortName { get; set; }

        public int BaudRate { get; set; } = 9600;

        public string IP { get; set; }

        public int Port { get; set; }
    }

    public class PortResult
    {
        public bool IsSuccess { get; set; }

        public string Message { get; set; }
    }

    /// <summary>
    /// Writes a frame given as hex text to the port it names.
    /// </summary>
    public static class PortOperate
    {
        public static PortResult ClientSend(PortConfigModel port, string hex)
        {
            try
            {
                byte[] data = Convert.FromHexString(hex);
                if (port.PortType == PortType.TCPCLIENT)
                {
                    using (var client = new TcpClient())
                    {
                        client.Connect(port.IP, port.Port);
                        client.GetStream().Write(data, 0, data.Length);
                    }
                    return new PortResult { IsSuccess = true };
                }
                using (var serial = new SerialPort(port.PortName, port.BaudRate))
                {
                    serial.Open();
                    serial.Write(data, 0, data.Length);
                }
                return new PortResult { IsSuccess = true };
            }
            catch (Exception ex)
            {
                return new PortResult { Message = ex.Message };
            }
        }
    }
}
