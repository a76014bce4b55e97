/*
 * COM-visible DevBaseModel adding an IsEable flag and a ModeChangeEvent that subclasses raise with
 * an InSrc value.
 */
using Prism.Mvvm;
using System;
using System.Runtime.InteropServices;

namespace DevOperate
{
    [ComVisible(true)]
    public class InSrcModel : DevBaseModel
    {

        private bool _isEable;

        public bool IsEable
        {
            get { return _isEable; }
            // Unlike the setters in the other models, this one raises no change notification.
            set { _isEable = value; }
        }

        public event Action<InSrc> ModeChangeEvent;

        protected void ModeChangeInvoke(InSrc model)
        {
            ModeChangeEvent?.Invoke(model);
        }

    }
}
