/*
 * Holds a single RemoteCtrl value behind a plain property tagged ByteData(1), with no base class
 * and no other behavior.
 */
using AppHelper;
using AppHelper.Attributes;
using Prism.Mvvm;
using DevOperate.Interfaces;

namespace DevOperate
{
    public class ProRemoteCtrl
    {
        private RemoteCtrl _ctrl;
        [ByteData(1)]
        public RemoteCtrl RemoteCtrl
        {
            get => _ctrl;
            set => _ctrl = value;
        }
    }
}
