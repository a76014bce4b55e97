using System;
using System.Threading.Tasks;
using System.Windows.Media;

namespace Mconsole.Modules.ViewModels
{
    public partial class ProcessViewModelBase
    {
        /// <summary>
        /// Curve the tile draws.
        /// </summary>
        public Geometry ValueLine { get; set; }

        private static event Action<string, object, object, object> ValueChanged;

        /// <summary>
        /// Runs action each time the value under key changes (ValueChangedInvoke).
        /// </summary>
        protected void ValueChangeListener(string key, Action<object, object, object> action)
        {
            ValueChanged += (k, a, b, c) =>
            {
                if (k == key)
                    action(a, b, c);
            };
        }

        public static void ValueChangedInvoke(string key, object a = null, object b = null, object c = null)
        {
            ValueChanged?.Invoke(key, a, b, c);
        }

        /// <summary>
        /// Runs work off the calling thread, then callback (when given) after it.
        /// </summary>
        protected Task RunBreatheTaskFactory(bool longRunning, Action work, Action callback)
        {
            var task = Task.Factory.StartNew(work, longRunning ? TaskCreationOptions.LongRunning : TaskCreationOptions.None);
            return callback == null ? task : task.ContinueWith(t => callback());
        }
    }
}
