using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Win32.SafeHandles;
// ReSharper disable MemberHidesStaticFromOuterClass

namespace Mconsole.Commom.Communication
{
    /// <summary>
    /// Abstract class for an HID USB device.
    /// </summary>
    public abstract class HIDDevice : Win32Usb, IDisposable
    {
        //Filestream for access to the api.
        private FileStream m_oFile;
        //Sizes of the USB structures.
        private int m_nInputReportLength;
        private int m_nOutputReportLength;
        //A handle used in getting the product/vendor strings and the serial number.
        private IntPtr m_hHandle;
        /// <summary>
        /// Decouples the blocking device reads from event handling: BeginAsyncRead fills it and the
        /// processing task drains it.
        /// </summary>
        private ConcurrentQueue<byte[]> _inputQueue;

        /// <summary>
        /// Cancels only the processing task. The read loop ends only when a read returns zero or
        /// throws.
        /// </summary>
        private CancellationTokenSource _cancellation;
        //Device removed event.
        public event EventHandler OnDeviceRemoved;

        //Report sizes for reading and writing.
        /// <summary>
        /// Gets the output report length as defined in the device caps.
        /// </summary>
        public int OutputReportLength
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_nOutputReportLength; }
        }
        /// <summary>
        /// Gets the input report length as defined in the device caps.
        /// </summary>
        public int InputReportLength
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_nInputReportLength; }
        }

        /// <summary>
        /// Dispose the object and disconnect the device.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            //Call the virtual dispose.
            Dispose(true);
            // Dispose(bool) does the same work whatever bDisposing is.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose the object, if wanted, and disconnect the device.
        /// Override this to add any additional cleanup.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void Dispose(bool bDisposing)
        {
            //Stop the processing thread.
            _cancellation?.Cancel();
            //Close any open instances.
            if (m_hHandle != InvalidHandle)
            {
                //Close the device.
                ApiMethods.CloseHandle(m_hHandle);
                //Release it.
                m_hHandle = InvalidHandle;
            }
            // The stream wraps m_hHandle with ownsHandle false, so closing it does not close the
            // handle. The CloseHandle above is what releases it.
            if (m_oFile != null)
            {
                //Close the file.
                m_oFile.Close();
                m_oFile = null;
            }
        }

        /// <summary>
        /// Initialise the device.
        /// </summary>
        /// <param name="strPath">Path to the device.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Initialise(string strPath)
        {
            IntPtr hPreparsedData;
            var oAttributes = new ApiMethods.DeviceAttributes();
            //Get a device handle.
            m_hHandle = ApiMethods.CreateFile(strPath, FileAccess.ReadWrite, FileShare.ReadWrite, IntPtr.Zero, FileMode.Open, 0, 0);
            // On failure the error is logged and the object stays without a file stream.
            if (m_hHandle != InvalidHandle)
            {
                //Get the device attributes.
                oAttributes.Size = Marshal.SizeOf(oAttributes);
                if (ApiMethods.HidD_GetAttributes(m_hHandle, ref oAttributes))
                {
                    //Get the preparsed data.
                    if (ApiMethods.HidD_GetPreparsedData(m_hHandle, out hPreparsedData))
                    {
                        var oCaps = new ApiMethods.HidpCaps();
                        //Get the caps for this device.
                        if (ApiMethods.HidP_GetCaps(hPreparsedData, ref oCaps) == ApiMethods.HIDP_STATUS_SUCCESS)
                        {
                            // Both lengths come straight from the caps. They stay 0 if the caps
                            // call fails, and then no reading is started.
                            m_nInputReportLength = oCaps.InputReportByteLength;
                            m_nOutputReportLength = oCaps.OutputReportByteLength;
                            VID = oAttributes.VendorID;
                            PID = oAttributes.ProductID;
                            // The string reads are best effort. A failure is only logged and
                            // leaves VID, PID and the lengths already set.
                            try
                            {
                                //Use a utf7 encoder.
                                var oEncoding = new UTF7Encoding();
                                // One 100-byte buffer is reused for the three indexed strings,
                                // which are read in turn.
                                var byData = new byte[100];
                                //Get the strings.
                                ApiMethods.HidD_GetIndexedString(m_hHandle, 1, byData, 100);
                                // Replace drops the NUL padding the fixed 100-byte buffer leaves
                                // after a shorter string.
                                Manufacturer = oEncoding.GetString(byData).Replace("\0", "");
                                Array.Clear(byData, 0, byData.Length);
                                ApiMethods.HidD_GetIndexedString(m_hHandle, 2, byData, 100);
                                Product = oEncoding.GetString(byData).Replace("\0", "");
                                Array.Clear(byData, 0, byData.Length);
                                ApiMethods.HidD_GetIndexedString(m_hHandle, 3, byData, 100);
                                SerialNumber = oEncoding.GetString(byData).Replace("\0", "");
                            }
                            catch (Exception ex)
                            {
                                Console.WriteLine(ex.Message);
                            }
                        }
                        //Release the memory holding the caps.
                        ApiMethods.HidD_FreePreparsedData(hPreparsedData);
                    }
                    //Get a file system object with random access.
                    m_oFile = new FileStream(new SafeFileHandle(m_hHandle, false), FileAccess.ReadWrite, m_nInputReportLength, true);
                    //Begin reading data from the device. Only if the read buffer is valid.
                    if (m_nInputReportLength > 0)
                    {
                        // The processing task and queue must exist before the read loop starts,
                        // because the loop enqueues into _inputQueue as soon as a report arrives.
                        StartProcessing();
                        // LongRunning gives the blocking read loop its own thread instead of
                        // holding a pool thread indefinitely.
                        Task.Factory.StartNew(BeginAsyncRead, TaskCreationOptions.LongRunning);

                    }
                }
                else
                {
                    Console.WriteLine("Error: Device Attributes, " + Marshal.GetLastWin32Error().ToString());
                }
            }
            else
            {
                Console.WriteLine("Error: Device Handle, " + Marshal.GetLastWin32Error().ToString());
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void StartProcessing()
        {
            _inputQueue = new ConcurrentQueue<byte[]>();
            _cancellation = new CancellationTokenSource();

            // The thread that reads packets from the queue
            Task.Factory.StartNew(() =>
            {
                try
                {
                    while (!_cancellation.IsCancellationRequested)
                    {
                        if (_inputQueue.TryDequeue(out var content))
                        {
                            // Handlers run on this task's thread, so a slow subscriber delays
                            // later reports but never the device reads.
                            HandleDataReceived(content);
                            continue;
                        }

                        // With an empty queue this waits up to 10 ms on the cancellation handle.
                        // It returns true as soon as Cancel is called, which ends the loop.
                        if (_cancellation.Token.WaitHandle.WaitOne(TimeSpan.FromMilliseconds(10)))
                            break;
                    }
                }
                catch (OperationCanceledException)
                {

                }
                catch (Exception ex)
                {
                    Debug.WriteLine(ex);
                }
            }, TaskCreationOptions.LongRunning);

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void BeginAsyncRead()
        {
            while (true)
            {
                //Create a new buffer for each read.
                var readBuffer = new byte[m_nInputReportLength];

                // Blocks until a full input report arrives. A return of zero means end of stream
                // and stops the loop. An IO error is treated as device removal and also stops it.
                int read_result;
                try
                {
                    read_result = m_oFile.Read(readBuffer, 0, readBuffer.Length);
                }
                catch (IOException)
                {
                    HandleDeviceRemoved();
                    break;
                }
                if (read_result == 0)
                {
                    break;
                } 
                // Each read uses a fresh array, so the queued buffer can be handed to handlers
                // without copying.
                _inputQueue.Enqueue(readBuffer);
            }
        }

        /// <summary>
        /// Async read callback function.
        /// </summary>
        /// <param name="iResult">State of the read.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void ReadCompleted(IAsyncResult iResult)
        {
            var arrBuff = (byte[])iResult.AsyncState;
            try
            {
                m_oFile.EndRead(iResult);
                _inputQueue.Enqueue(arrBuff);
                var next = new byte[m_nInputReportLength];
                m_oFile.BeginRead(next, 0, next.Length, ReadCompleted, next);
            }
            catch (IOException)
            {
                HandleDeviceRemoved();
                Dispose();
            }
        }

        /// <summary>
        /// Write an output report.
        /// </summary>
        /// <param name="oOutRep">The output report to use.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void Write(byte[] oOutRep)
        {
            // Reports are always OutputReportLength bytes. Shorter input is zero-padded, e.g. 3
            // bytes into a 65-byte report leaves 62 zeros. Longer input makes Array.Copy throw.
            var writeBuffer = new byte[m_nOutputReportLength];
            Array.Copy(oOutRep, 0, writeBuffer, 0, oOutRep.Length);
            //Write to the device.
            m_oFile.Write(writeBuffer, 0, writeBuffer.Length);
        }


        /// <summary>
        /// Synchrone的read an input report.
        /// </summary>
        /// <param name="oOutRep">The output report to use.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected int Read(ref byte[] oOutRep)
        {
            var read_count =0;
            // A ref parameter cannot be captured by a lambda, so the array is copied to a local
            // first.
            var buffer = oOutRep;
            // This waits at most 5 seconds and returns 0 on timeout. The read keeps running in the
            // background and may still fill the caller's array later.
            Task.Run(() => { read_count = m_oFile.Read(buffer, 0, buffer.Length); }).Wait(TimeSpan.FromSeconds(5));
            return read_count;
        }

        /// <summary>
        /// Data received event handler. Not used.
        /// </summary>
        /// <param name="oInRep">The input report used.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void HandleDataReceived(byte[] oInRep)
        {
        }

        /// <summary>
        /// Device removed event handler.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void HandleDeviceRemoved()
        {
            OnDeviceRemoved?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Internal method for getting the device path for a device.
        /// </summary>
        /// <param name="hInfoSet">The device information set as returned by setup api.</param>
        /// <param name="oInterface">The interface data.</param>
        /// <returns>The device path or an empty string.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string GetDevicePath(IntPtr hInfoSet, ref DeviceInterfaceData oInterface)
        {
            IntPtr nStructureSize = IntPtr.Zero;
            IntPtr nBytesReturned = IntPtr.Zero;
            //The 1st call gets the expected buffer size into nBytesReturned. Discard the bool return value.
            ApiMethods.SetupDiGetDeviceInteraceDetail(hInfoSet, ref oInterface, IntPtr.Zero, 0, ref nBytesReturned, IntPtr.Zero);
            var strPath = "";
            //Ensure there is the minimum of eight for the buffer.
            if (nBytesReturned.ToInt32() >= 8)
            {
                //Get the next validation value.
                nStructureSize = new IntPtr(IntPtr.Size == 8 ? 8 : 5);
                //Allocated the buffer;
                var detailDataBuffer = Marshal.AllocHGlobal(nBytesReturned.ToInt32());
                // cbSize of the interface detail structure goes in the first 4 bytes. It is 8 in a
                // 64-bit process and 5 in a 32-bit one, whatever the buffer length.
                Marshal.WriteInt32(detailDataBuffer, nStructureSize.ToInt32());
                var nDataSize = nBytesReturned;
                if (ApiMethods.SetupDiGetDeviceInteraceDetail(hInfoSet, ref oInterface, detailDataBuffer, nDataSize.ToInt32(), ref nBytesReturned, IntPtr.Zero) == 0)
                {
                    //Failed.
                    Marshal.FreeHGlobal(detailDataBuffer);
                    // An empty path tells FindDevice to skip this interface.
                    return strPath;
                }

                //Setup the encoder and copy the buffer to a CString.
                var oEncoding = new UTF7Encoding();
                // The path text starts after the 4-byte size field.
                var strName = new StringBuilder(nBytesReturned.ToInt32() - 4);
                // Each byte becomes one char, so the path is read as single-byte characters up to
                // the returned length.
                for (var i = 4; i < nBytesReturned.ToInt32(); i++)
                    strName.Append((char)Marshal.ReadByte(detailDataBuffer, i));
                //Get the string.
                strPath = oEncoding.GetString(oEncoding.GetBytes(strName.ToString()));
                //Release the buffer. Very important.
                Marshal.FreeHGlobal(detailDataBuffer);
                //Trim any trailing nulls from the reuslt.
                strPath = strPath.TrimEnd('\n').TrimEnd('\r').TrimEnd('\0');
            }
            //Return.
            return strPath;
        }

        /// <summary>
        /// Find a HID device by vendor ID and product ID. Returns null on failure.
        /// </summary>
        /// <param name="nVid">The device vendor ID.</param>
        /// <param name="nPid">The device product ID.</param>
        /// <param name="nInterface">The interface/col to look for.</param>
        /// <param name="oType">The type of device to return.</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static HIDDevice FindDevice(int nVid, int nPid, int nInterface, Type oType)
        {
            HIDDevice oDevice = null;
            var hHID = IntPtr.Zero;
            // The starting value is overwritten by HidD_GetHidGuid below.
            var oForceGuid = new Guid(ApiMethods.HID_CLASS_GUID);
            var bLastDevice = false;
            var nIndex = 0;
            var oInterfaceData = new DeviceInterfaceData();
            // Size must be set before SetupDiEnumDeviceInterfaces fills the structure.
            oInterfaceData.Size = Marshal.SizeOf(oInterfaceData);
            //Get the class guid.
            ApiMethods.HidD_GetHidGuid(ref oForceGuid);
            //Get a list of all HIDs.
            var hInfoSet = ApiMethods.SetupDiGetClassDevs(ref oForceGuid, null, IntPtr.Zero,
                                                           ApiMethods.DIGCF_DEVICEINTERFACE | ApiMethods.DIGCF_PRESENT);
            if ((int)hInfoSet != ApiMethods.INVALID_HANDLE_VALUE)
            {
                //Iterate the devices.
                while (!bLastDevice)
                {
                    //Get the next interface into oInterfaceData.
                    bLastDevice = ApiMethods.SetupDiEnumDeviceInterfaces(hInfoSet, IntPtr.Zero, ref oForceGuid, nIndex, ref oInterfaceData)==0;
                    // Enumeration ends when SetupDiEnumDeviceInterfaces returns 0 for this index.
                    if (!bLastDevice)
                    {
                        //Get the device path.
                        var strPath = GetDevicePath(hInfoSet, ref oInterfaceData);
                        if (strPath != "")
                        {
                            //Issue the pass to get the read and write modes the USB won't allow exclusive mode.
                            hHID = ApiMethods.CreateFile(strPath, FileAccess.ReadWrite, FileShare.ReadWrite, IntPtr.Zero, FileMode.Open, 0, 0);
                            if (hHID != InvalidHandle)
                            {
                                //Get the Vendor and Product ID.
                                var oAttributes = new ApiMethods.DeviceAttributes();
                                oAttributes.Size = Marshal.SizeOf(oAttributes);
                                //Get the attributes.
                                if (ApiMethods.HidD_GetAttributes(hHID, ref oAttributes))
                                {
                                    //If it's the one we are after then create a new instance to return.
                                    if (oAttributes.VendorID == nVid && oAttributes.ProductID == nPid)
                                    {
                                        // Stays Zero unless preparsed data was obtained, so the
                                        // free below runs only when there is something to free.
                                        // With nInterface -1 any collection matches, otherwise
                                        // UsagePage must equal nInterface.
                                        IntPtr hPreParseData = IntPtr.Zero;
                                        var oCaps = new ApiMethods.HidpCaps();
                                        //Now the useage is checked via the input and output reports see the MSDN:
                                        //Top-level collections are assumed to have the same value as the first Usage member in the Input Report Usage Specification.
                                        //Use to validate devices with multiple interfaces e.g. my remote is interface/col 0 and this one is 1.
                                        if (nInterface == -1 || (ApiMethods.HidD_GetPreparsedData(hHID, out hPreParseData) &&
                                            ApiMethods.HidP_GetCaps(hPreParseData, ref oCaps) == ApiMethods.HIDP_STATUS_SUCCESS &&
                                            oCaps.UsagePage == nInterface))
                                        {
                                            // oType must derive from HIDDevice and have a public
                                            // parameterless constructor for Activator.
                                            oDevice = (HIDDevice)Activator.CreateInstance(oType);
                                            // Initialise opens its own handle from the path; hHID
                                            // is not passed in.
                                            oDevice.Initialise(strPath);
                                        }
                                        //Close this instance.
                                        if (hPreParseData != IntPtr.Zero)
                                            ApiMethods.HidD_FreePreparsedData(hPreParseData);
                                    }
                                }
                                else
                                {
                                    //Oops.
                                    Console.WriteLine("Error: Device Attributes, " + Marshal.GetLastWin32Error().ToString());
                                }
                            }
                            else
                            {
                                Console.WriteLine("Error: Device Handle, " + Marshal.GetLastWin32Error().ToString());
                            }
                            //If the callee didn't take the this handle then close it off.
                            if (oDevice == null)
                            {
                                // No device was created for this interface, so the probe handle is
                                // released before the next index.
                                ApiMethods.CloseHandle(hHID);
                                //Clear this ready for the next one.
                                hHID = IntPtr.Zero;
                            }
                            else
                            {
                                //Break out.
                                break;
                            }
                        }
                    }
                    //Next device.
                    ++nIndex;
                }
                // The info list is destroyed after a normal end of enumeration and after a break
                // on a match.
                ApiMethods.SetupDiDestroyDeviceInfoList((IntPtr)hInfoSet);
            }
            // Null when no interface matched. A device is still returned if its Initialise failed,
            // and then both report lengths stay 0.
            return oDevice;
        }

        /// <summary>
        /// Protected so that only subclasses construct it; FindDevice creates them through
        /// Activator.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected HIDDevice() { }
    }
}
