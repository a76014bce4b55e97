/*
 * Bindable label/value pairs for combo box choices, one class per value type (byte, int, string
 * and float), plus a byte choice that also carries an enabled flag. Every property setter goes
 * through Prism's SetProperty, which stores the value and raises PropertyChanged only when the new
 * value differs from the current one. ComboxItem can be made empty and filled through its
 * properties, or built from a label and a numeric text value.
 */
using Prism.Mvvm;

namespace DevOperate
{
    public class ComboxItem : BindableBase
    {
        public ComboxItem()
        {
        }

        /// <summary>A choice of a mode list: its stored value ("0" to "255") and the text that labels it.</summary>
        public ComboxItem(string value, string proName)
        {
            // byte.Parse rejects text that is not a whole number from 0 to 255 by throwing, so
            // "256" fails with OverflowException and null with ArgumentNullException instead of
            // producing a wrapped value.
            Value = byte.Parse(value);
            ProName = proName;
        }

        public string ProName
        {
            get => _proname;
            set => SetProperty(ref _proname, value);
        }
        private string _proname;


        public byte Value
        {
            get => _value;
            set => SetProperty(ref _value, value);
        }
        private byte _value;
    }

    public class ComboxItemInt: BindableBase
    {
        public string ProName
        {
            get => _proname;
            set => SetProperty(ref _proname, value);
        }
        private string _proname;


        public int Value
        {
            get => _value;
            set => SetProperty(ref _value, value);
        }
        private int _value;
    }

    public class ComboxItemStr : BindableBase
    {
        public string ProName
        {
            get => _proname;
            set => SetProperty(ref _proname, value);
        }
        private string _proname;


        public string Value
        {
            get => _value;
            set => SetProperty(ref _value, value);
        }
        private string _value;
    }


    /// <summary>
    /// No constructor is declared, so only the parameterless one exists, and the label and value
    /// must be set through properties.
    /// </summary>
    public class ComboxIsEnableItem : ComboxItem
    {
        public bool IsEnable
        {
            get => _isEnable;
            set => SetProperty(ref _isEnable, value);
        }
        private bool _isEnable;
    }

    public class ComboxItemFloat : BindableBase
    {
        public string ProName
        {
            get => _proname;
            set => SetProperty(ref _proname, value);
        }
        private string _proname;


        public float Value
        {
            get => _value;
            set => SetProperty(ref _value, value);
        }
        private float _value;
    }
}
