/*
 * Holds one device part's connection details (bus address, protocol type, IP text and CPU
 * identifier) as plain settable properties, with no checks.
 */
namespace DevOperate
{
    public class DevPartModel
    {
        public ushort Address
		{
            get;
            set;
        }

        /// <summary>
        /// 通讯协议
        /// </summary>
        public Enum_ConnectType PortType
        {
            get;
            set;
        }

        public string IP
        {
            get;
            set;
        }

        public string CPU_ID
        {
            get;
            set;
        }
    }
}
