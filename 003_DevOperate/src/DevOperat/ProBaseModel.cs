using DevOperate;
using System;
using System.Runtime.InteropServices;

namespace DevOperat
{
    [ComVisible(true)]
    public class ProBaseModel : DevBaseModel
    {

        public event Action<string> ChangedEvent;
        /// <summary>
        /// Raises ChangedEvent with a null argument. The null check skips the call when no handler
        /// is attached.
        /// </summary>
        public void ChangedInvoke()
        {
            if (ChangedEvent != null) ChangedEvent(null);
        }

        public bool isEveentRegister()
        {
            return true;
        }
        public ProBaseModel()
        {
            Init();
        }

        void Init()
        {
        }
    }
}
