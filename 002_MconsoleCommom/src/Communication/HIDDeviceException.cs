using System;
using System.Runtime.InteropServices;

namespace Mconsole.Commom.Communication
{
    /// custom exception class for HIDDevice
    public partial class HIDDeviceException : ApplicationException
    {
        public HIDDeviceException(string strMessage) : base(strMessage)
        {
        }

        /// <summary>
        ///  generates an HIDDeviceException using a custom errrostring and
        ///  the windows errorcode (retVal of GetLastError)
        ///  upon creation it formats a standard message indicatin the last errorstring and the errorcode
        /// </summary>
        /// <param name="strMessage">errormessage to display</param>
        /// <returns>HIDDeviceException</returns>
        public static HIDDeviceException GenerateWithWinError(string strMessage)
        {
            // Call this right after the failing native call, because any later call that sets the
            // last Win32 error would change both values reported here.
            return new HIDDeviceException(String.Format("{0} [Windows Error {1}: {2}]", strMessage,
                Marshal.GetLastWin32Error(), new System.ComponentModel.Win32Exception(Marshal.GetLastWin32Error()).Message));
        }

        /// <summary>
        ///  generates an HIDDeviceException using the windows errorcode (retVal of GetLastError)
        ///  upon creation it formats a standard error message using the last errorstring and errorcode.
        /// </summary>
        /// <param name="strMessage">errormessage to display</param>
        /// <returns>HIDDeviceException</returns>
        public static HIDDeviceException GenerateError(string strMessage)
        {
            // Reports only the numeric code; no system message text is looked up.
            return new HIDDeviceException(String.Format("{0} [Error: {1}]", strMessage, Marshal.GetLastWin32Error()));
        }

    }
}
