using System.Collections.Generic;

namespace Mconsole.Modules.ViewModels
{
    public partial class InPutSettingViewModel
    {
        /// <summary>The lock state of each input, by its SDK_Guid, as a preset sets it.</summary>
        public InputLockParam PresetLockParam { get; } = new InputLockParam();
    }

    public class InputLockParam
    {
        public Dictionary<string, InputLockItem> LockObject { get; } = new Dictionary<string, InputLockItem>();
    }

    public class InputLockItem
    {
        public bool LockChecked { get; set; }
    }
}
