using System;

namespace Mconsole.Modules.Framework
{
    /// <summary>
    /// Application-wide switches the tiles follow.
    /// </summary>
    public partial class AppInstance
    {
        public static AppInstance Instance { get; } = new AppInstance();

        /// <summary>
        /// True locks every tile; false lets each tile follow its bypass state.
        /// </summary>
        public event Action<bool> TypeChangedEvent;

        public void TypeChangedInvoke(bool locked)
        {
            TypeChangedEvent?.Invoke(locked);
        }
    }
}
