using System;

namespace Mconsole.Modules.Models.FunctionModule
{
    public partial class FunctionModelBase
    {
        /// <summary>
        /// A device block of the model was set: its key (DevConstants) and its value, for the
        /// panel that sends it to the device. The parameterless Changed reports no key or value.
        /// </summary>
        public event Action<string, object> BlockChanged;

        protected void Changed(string key, object value)
        {
            BlockChanged?.Invoke(key, value);
        }

        protected void Changed()
        {
            BlockChanged?.Invoke(null, null);
        }
    }
}
