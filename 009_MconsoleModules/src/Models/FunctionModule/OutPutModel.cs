/*
 * A bindable output-channel model that adds selection, gain, gain-limit and channel-name objects
 * to the base fields, plus a change event whose subscribers are held in a private delegate field.
 */
using DevOperate;
using System;
using System.Diagnostics;
using System.Linq;

namespace Mconsole.Modules.Models.FunctionModule
{
    public class OutPutModel : FunctionModelBase
    {
        private bool _isSelect;

        private ProGain _gainValue;
        private ProGainLimit _gainlimit;

        private ProChanel_Name_Set _chanel_Name;

        public bool IsSelect
        {
            get { return _isSelect; }
            set { SetProperty(ref _isSelect, value); }
        }

        public ProGain GainValue
        {
            get { return _gainValue; }
            set { SetProperty(ref _gainValue, value); }
        }

        public ProGainLimit GainLimit
        {
            get { return _gainlimit; }
            set { SetProperty(ref _gainlimit, value); }
        }

        public ProChanel_Name_Set Chanel_Name
        {
            get { return _chanel_Name; }
            set { SetProperty(ref _chanel_Name, value); }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Action<OutPutModel> GainValueChanged;

        public event Action<OutPutModel> PropertyChangeEvent
        {
            add
            {
                // A handler already in the invocation list is ignored, so subscribing the same
                // method on the same object twice leaves one entry; a null list, meaning no
                // subscribers yet, lets any add through.
                Delegate[] invocationList = GainValueChanged?.GetInvocationList();
                if (invocationList == null || !invocationList.Contains(value))
                    GainValueChanged = (Action<OutPutModel>)Delegate.Combine(GainValueChanged, value);
            }
            // Removing a handler that is not subscribed leaves the list as it is, and removing the
            // last one sets the field back to null.
            remove { GainValueChanged = (Action<OutPutModel>) Delegate.Remove(GainValueChanged, value); }
        }
    }
}
