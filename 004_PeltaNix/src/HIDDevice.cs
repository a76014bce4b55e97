using Microsoft.Win32.SafeHandles;
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace PeltaNix
{
    /// <summary>
    /// One opened USB HID device (Windows): finds it by vendor and product ID, reads input reports
    /// in the background and hands each to HandleDataReceived, and writes output reports.
    /// </summary>
    public abstract class HIDDevice : IDisposable
    {
        private FileStream _file;
        private SafeFileHandle _handle;

        /// <summary>
        /// Raised when a read fails because the device has gone.
        /// </summary>
        public event EventHandler OnDeviceRemoved;

        public int InputReportLength { get; private set; }

        public int OutputReportLength { get; private set; }

        /// <summary>
        /// The first present HID device with this VID/PID (and interface "mi_xx", unless
        /// pref_interface is 256 or more), opened as an instance of type; null if none.
        /// </summary>
        public static HIDDevice FindDevice(int vendor_id, int product_id, int pref_interface, Type type)
        {
            string match = string.Format("vid_{0:x4}&pid_{1:x4}", vendor_id, product_id);
            string iface = string.Format("mi_{0:x2}", pref_interface);
            Guid hidGuid;
            HidD_GetHidGuid(out hidGuid);
            IntPtr set = SetupDiGetClassDevs(ref hidGuid, null, IntPtr.Zero, DIGCF_PRESENT | DIGCF_DEVICEINTERFACE);
            try
            {
                SP_DEVICE_INTERFACE_DATA data = new SP_DEVICE_INTERFACE_DATA();
                data.cbSize = Marshal.SizeOf(data);
                for (int i = 0; SetupDiEnumDeviceInterfaces(set, IntPtr.Zero, ref hidGuid, i, ref data); i++)
                {
                    string path = GetDevicePath(set, ref data);
                    if (path == null || !path.ToLower().Contains(match))
                        continue;
                    if (pref_interface < 256 && !path.ToLower().Contains(iface))
                        continue;
                    HIDDevice device = (HIDDevice)Activator.CreateInstance(type);
                    if (device.Open(path))
                        return device;
                }
            }
            finally
            {
                SetupDiDestroyDeviceInfoList(set);
            }
            return null;
        }

        private bool Open(string path)
        {
            _handle = CreateFile(path, GENERIC_READ | GENERIC_WRITE, FILE_SHARE_READ | FILE_SHARE_WRITE, IntPtr.Zero, OPEN_EXISTING, FILE_FLAG_OVERLAPPED, IntPtr.Zero);
            if (_handle.IsInvalid)
                return false;
            IntPtr preparsed;
            if (!HidD_GetPreparsedData(_handle, out preparsed))
                throw HIDDeviceException.GenerateWithWinError("GetPreparsedData failed");
            try
            {
                HIDP_CAPS caps;
                HidP_GetCaps(preparsed, out caps);
                InputReportLength = caps.InputReportByteLength;
                OutputReportLength = caps.OutputReportByteLength;
            }
            finally
            {
                HidD_FreePreparsedData(preparsed);
            }
            _file = new FileStream(_handle, FileAccess.ReadWrite, InputReportLength, true);
            BeginAsyncRead();
            return true;
        }

        private void BeginAsyncRead()
        {
            byte[] report = new byte[InputReportLength];
            _file.BeginRead(report, 0, InputReportLength, ReadCompleted, report);
        }

        private void ReadCompleted(IAsyncResult result)
        {
            byte[] report = (byte[])result.AsyncState;
            try
            {
                _file.EndRead(result);
                HandleDataReceived(report);
                BeginAsyncRead();
            }
            catch (IOException)
            {
                OnDeviceRemoved?.Invoke(this, EventArgs.Empty);
                Dispose();
            }
            catch (ObjectDisposedException)
            {
            }
        }

        /// <summary>
        /// Writes one output report (OutputReportLength bytes, report ID first).
        /// </summary>
        protected void Write(byte[] report)
        {
            try
            {
                _file.Write(report, 0, report.Length);
            }
            catch (IOException)
            {
                throw new HIDDeviceException("Probably the device was removed");
            }
        }

        /// <summary>
        /// Reads one input report into data; returns the bytes read.
        /// </summary>
        protected int Read(ref byte[] data)
        {
            data = new byte[InputReportLength];
            return _file.Read(data, 0, InputReportLength);
        }

        protected virtual void HandleDataReceived(byte[] oInRep)
        {
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool bDisposing)
        {
            if (bDisposing)
            {
                _file?.Dispose();
                _file = null;
            }
            if (_handle != null && !_handle.IsClosed)
                _handle.Dispose();
        }

        private static string GetDevicePath(IntPtr set, ref SP_DEVICE_INTERFACE_DATA data)
        {
            int size;
            SetupDiGetDeviceInterfaceDetail(set, ref data, IntPtr.Zero, 0, out size, IntPtr.Zero);
            IntPtr detail = Marshal.AllocHGlobal(size);
            try
            {
                // cbSize of SP_DEVICE_INTERFACE_DETAIL_DATA: 8 on 64-bit, 6 on 32-bit (Unicode).
                Marshal.WriteInt32(detail, IntPtr.Size == 8 ? 8 : 6);
                if (!SetupDiGetDeviceInterfaceDetail(set, ref data, detail, size, out size, IntPtr.Zero))
                    return null;
                return Marshal.PtrToStringUni(detail + 4);
            }
            finally
            {
                Marshal.FreeHGlobal(detail);
            }
        }

        #region Win32
        private const int DIGCF_PRESENT = 0x02;
        private const int DIGCF_DEVICEINTERFACE = 0x10;
        private const uint GENERIC_READ = 0x80000000;
        private const uint GENERIC_WRITE = 0x40000000;
        private const uint FILE_SHARE_READ = 0x01;
        private const uint FILE_SHARE_WRITE = 0x02;
        private const uint OPEN_EXISTING = 3;
        private const uint FILE_FLAG_OVERLAPPED = 0x40000000;

        [StructLayout(LayoutKind.Sequential)]
        private struct SP_DEVICE_INTERFACE_DATA
        {
            public int cbSize;
            public Guid InterfaceClassGuid;
            public int Flags;
            public IntPtr Reserved;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct HIDP_CAPS
        {
            public short Usage;
            public short UsagePage;
            public short InputReportByteLength;
            public short OutputReportByteLength;
            public short FeatureReportByteLength;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 17)]
            public short[] Reserved;
            public short NumberLinkCollectionNodes;
            public short NumberInputButtonCaps;
            public short NumberInputValueCaps;
            public short NumberInputDataIndices;
            public short NumberOutputButtonCaps;
            public short NumberOutputValueCaps;
            public short NumberOutputDataIndices;
            public short NumberFeatureButtonCaps;
            public short NumberFeatureValueCaps;
            public short NumberFeatureDataIndices;
        }

        [DllImport("hid.dll")]
        private static extern void HidD_GetHidGuid(out Guid gHid);

        [DllImport("hid.dll", SetLastError = true)]
        private static extern bool HidD_GetPreparsedData(SafeFileHandle hFile, out IntPtr lpData);

        [DllImport("hid.dll")]
        private static extern bool HidD_FreePreparsedData(IntPtr pData);

        [DllImport("hid.dll")]
        private static extern int HidP_GetCaps(IntPtr lpData, out HIDP_CAPS oCaps);

        [DllImport("setupapi.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern IntPtr SetupDiGetClassDevs(ref Guid gClass, string strEnumerator, IntPtr hParent, int nFlags);

        [DllImport("setupapi.dll", SetLastError = true)]
        private static extern bool SetupDiEnumDeviceInterfaces(IntPtr lpDeviceInfoSet, IntPtr nDeviceInfoData, ref Guid gClass, int nIndex, ref SP_DEVICE_INTERFACE_DATA oInterfaceData);

        [DllImport("setupapi.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool SetupDiGetDeviceInterfaceDetail(IntPtr lpDeviceInfoSet, ref SP_DEVICE_INTERFACE_DATA oInterfaceData, IntPtr lpDetail, int nDeviceInterfaceDetailDataSize, out int nRequiredSize, IntPtr lpDeviceInfoData);

        [DllImport("setupapi.dll")]
        private static extern bool SetupDiDestroyDeviceInfoList(IntPtr lpInfoSet);

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern SafeFileHandle CreateFile(string lpFileName, uint dwDesiredAccess, uint dwShareMode, IntPtr lpSecurityAttributes, uint dwCreationDisposition, uint dwFlagsAndAttributes, IntPtr hTemplateFile);
        #endregion
    }
}
