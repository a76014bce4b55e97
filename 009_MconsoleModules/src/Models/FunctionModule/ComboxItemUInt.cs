/*
 * Two bindable name-and-value pairs for combo box items that differ only in the width of the
 * value: uint (0 to 4294967295) or ushort (0 to 65535). Each setter goes through SetProperty, so
 * PropertyChanged fires only when the new value differs from the stored one.
 */
using Prism.Mvvm;
using System.Web.Script.Serialization;

namespace Mconsole.Modules.Models.FunctionModule
{
    public class ComboxItemUInt : BindableBase
    {
        private string _proname;
        private uint _value;

        public string ProName
        {
            get { return _proname; }
            set { SetProperty(ref _proname, value); }
        }
        public uint Value
        {
            get { return _value; }
            set { SetProperty(ref _value, value); }
        }
    }
    public class ComboxItemUInt16 : BindableBase
    {
        private string _proname;
        private ushort _value;

        public string ProName
        {
            get { return _proname; }
            set { SetProperty(ref _proname, value); }
        }
        public ushort Value
        {
            get { return _value; }
            set { SetProperty(ref _value, value); }
        }
    }
}
