/*
 * Holds one channel-link parameter row as plain properties: proid, a bit value, a module name and
 * index, a parameter count and name, inenabled, outenabled and spkenabled, a signal link type and
 * a device name. Nothing in the class serializes, clones or notifies; each setter only stores its
 * value.
 */
using System.Diagnostics;

namespace DevOperate
{
    public class ChannelLinkParameter
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _proid;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _bit;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _module;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _moduleindex;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _paramcount;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _paramname;

        /// <summary>
        /// The three enabled values are ints, not bools, so any value fits; the class itself does
        /// not limit them to 0 or 1.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _inenabled;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _outenabled;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _spkenabled;

        public int proid
        {
            get { return _proid; }
            set { _proid = value; }
        }

        public int bit
        {
            get { return _bit; }
            set { _bit = value; }
        }

        public string module
        {
            get { return _module; }
            set { _module = value; }
        }

        public int moduleindex
        {
            get { return _moduleindex; }
            set { _moduleindex = value; }
        }

        public int paramcount
        {
            get { return _paramcount; }
            set { _paramcount = value; }
        }

        public string paramname
        {
            get { return _paramname; }
            set { _paramname = value; }
        }

        public int inenabled
        {
            get { return _inenabled; }
            set { _inenabled = value; }
        }

        public int outenabled
        {
            get { return _outenabled; }
            set { _outenabled = value; }
        }

        /// <summary>
        /// Kind of signal link the row belongs to; rows are listed in this order.
        /// </summary>
        public int SignalLinkType { get; set; }

        /// <summary>
        /// DeviceName, like SignalLinkType, is an auto-property with no separately declared backing
        /// field.
        /// </summary>
        public string DeviceName { get; set; }

        /// <summary>
        /// spkenabled is declared after the auto-properties but belongs with inenabled and
        /// outenabled.
        /// </summary>
        public int spkenabled
        {
            get { return _spkenabled; }
            set { _spkenabled = value; }
        }
    }
}
