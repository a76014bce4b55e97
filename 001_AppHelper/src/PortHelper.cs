/*
 * Manages one static, process-wide serial port shared by every caller. OpenComPort configures and
 * opens that port, CloseComPort closes it only when it is open, and Exist checks a name against
 * the ports the system lists. Replacing ComPort swaps the shared instance for all later calls.
 */
using System;
using System.IO.Ports;
using System.Linq;
using System.Runtime.CompilerServices;

namespace AppHelper
{
    public class PortHelper
  {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool OpenComPort(string port, int budeRate, int dataBits)
        {
            // The settings are written to the shared instance before Open, so they must be set
            // before the port is opened.
            _comPort.PortName = port;
            _comPort.BaudRate = budeRate;
            _comPort.DataBits = dataBits;
            _comPort.Open();
            return ComPort.IsOpen;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool OpenComPort()
        {
            ComPort.Open();
            return ComPort.IsOpen;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Exist(string portName)
        {
            // Contains performs an exact, case-sensitive match against the names the system
            // reports.
            var ports = SerialPort.GetPortNames();
            bool exist = ports.Contains(portName);
            return exist;
        }

        public static int ConnCloseType { get; set; } //  1系统崩溃 2 串口断线

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void CloseComPort()
        {
            // Checking IsOpen first lets the method be called safely when the port is already
            // closed.
            if (_comPort.IsOpen)
            {
                _comPort.Close();
            }
        }

        static MySerialPort _comPort = new MySerialPort();

        /// <summary>
        /// 全局串口通信实例
        /// </summary>
        public static MySerialPort ComPort
        {
            get { return PortHelper._comPort; }
            set { PortHelper._comPort = value; }
        }
    }
}
