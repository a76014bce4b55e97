using System;

namespace Mconsole.Modules.Framework
{
    /// <summary>
    /// The device the settings dialog works on (CurrentFile, its key, holding its address), the
    /// texts it shows, its lock flags and the notices it raises.
    /// </summary>
    public static partial class StoreConfig
    {
        public static string CurrentFile { get; set; } = "";

        public static string PasswordBegin { get; set; } = "The password was not changed.";
        public static string UpdateSuccessful { get; set; } = "Saved.";
        public static string LockBegin { get; set; } = "The panel was not locked.";
        public static string UnLockBegin { get; set; } = "The panel was not unlocked.";
        public static string LockSuccessful { get; set; } = "Locked.";
        public static string UnLockSuccessful { get; set; } = "Unlocked.";
        public static string LockError { get; set; } = "The device could not be locked.";
        public static string UnLockError { get; set; } = "The device could not be unlocked.";
        public static string PasswordResetSuccessful { get; set; } = "The operation password was reset.";
        public static string RecallIPSettingSucc { get; set; } = "The address was set.";
        public static string IPConflict { get; set; } = "The address is used by another device.";
        public static string Messagecontents { get; set; } = "Save the changes?";

        public static bool StopLock { get; set; }
        public static bool StopUnLock { get; set; }
        /// <summary>1 while a lock is asked for, 2 while an unlock is.</summary>
        public static int CurrentLockState { get; set; }

        /// <summary>The device (its key) answered a lock (1), an unlock (2) or failed (3).</summary>
        public static event Action<string, byte> DeviceLockSetAckEvents;

        /// <summary>What is being written to the device, and the notice of how it ended.</summary>
        public static string BurnContent { get; set; }
        public static Action<string, string, DataBackState, string> BurnEndCallback { get; set; }
    }
}
