using System;
using PeltaNix;

namespace PeltaNix
{
	/// <summary>
	/// HIDDevice-specific Exception class
	/// </summary>
	public class HIDDeviceException : ApplicationException
	{
		/// <summary>
		/// Generic constructor passes through to Exception constructor
		/// </summary>
		/// <param name="strMessage">Message to be passed to the Exception message</param>
		public HIDDeviceException(string strMessage) : base(strMessage)
		{}

		/// <summary>
		/// Generates an HIDDeviceException with the Windows error from the previous call appended
		/// </summary>
		/// <param name="strMessage">Message to be passed to the Exception message</param>
		/// <returns>An initialized and typed HIDDeviceException</returns>
		static public HIDDeviceException GenerateWithWinError(string strMessage)
		{
			// Call this straight after the failing Win32 call, before any other call can overwrite
			// the last error. X8 pads to eight hex digits, so 5 becomes 00000005.
			return new HIDDeviceException(string.Format("Msg:{0} WinEr:{1:X8}", strMessage, System.Runtime.InteropServices.Marshal.GetLastWin32Error()));
		}
        
		/// <summary>
		/// Generates an HIDDeviceException
		/// </summary>
		/// <param name="strMessage">Message to be passed to the Exception message</param>
		/// <returns>An initialized and typed HIDDeviceException</returns>
		/// <remarks>
		/// Used to generate an exception that isn't from an underlying device failure.
		/// </remarks>
		static public HIDDeviceException GenerateError(string strMessage)
		{
			// The message is prefixed "Msg:" but carries no error code.
			return new HIDDeviceException(string.Format("Msg:{0}", strMessage));
		}
	}
}
