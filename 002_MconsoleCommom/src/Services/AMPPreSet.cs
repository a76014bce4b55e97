using System;
using System.Collections.Generic;
using DevOperate.MessageDefine;

namespace Mconsole.Commom.Services
{
    /// <summary>
    /// The preset lock of the amplifier's parameters: locked or open, the lock objects' values by
    /// name, and a notice when they change (a preset recalled, here or remotely).
    /// </summary>
    public class AMPPreSet
    {
        private readonly Dictionary<string, Array> _lockObjects = new Dictionary<string, Array>();

        public bool IsLocked { get; private set; } = true;

        public event Action LockObjectChanged;

        public void Lock()
        {
            IsLocked = true;
        }

        /// <summary>Keeps a lock object's values and tells the screens.</summary>
        public void SetLockObject(string name, Array valueLines)
        {
            _lockObjects[name] = valueLines;
            LockObjectChanged?.Invoke();
        }

        public LockObjectParam GetLockObjectParamModel(string name, int index)
        {
            return new LockObjectParam { Name = name, Index = index, ValueLines = _lockObjects.TryGetValue(name, out Array lines) ? lines : Array.Empty<IGainOffset174C>() };
        }
    }

    public class LockObjectParam
    {
        public string Name { get; set; }

        public int Index { get; set; }

        public Array ValueLines { get; set; }
    }
}
