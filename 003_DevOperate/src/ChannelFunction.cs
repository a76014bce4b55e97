/*
 * Holds one row of channel function settings: an id, module, text, enable string, channel type,
 * index and on/off flag, plus Identity and IsDisplay. The class derives from BindableBase, but
 * every setter only stores its value and raises no PropertyChanged.
 */
using System.Diagnostics;
using Prism.Mvvm;
using System;

namespace DevOperate
{
    public class ChannelFunction : BindableBase, ICloneable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _proid;


        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _module;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _txt;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _enable;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _channelType;

        /// <summary>
        /// index has no range check; any int is stored.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _index;

        /// <summary>
        /// Unlike the other backing fields, _on_OFF stays visible in the debugger.
        /// </summary>
        private bool _on_OFF;

        public int proid
        {
            get { return _proid; }
            set { _proid = value; }
        }

        public string module
        {
            get { return _module; }
            set { _module = value; }
        }

        public string txt
        {
            get { return _txt; }
            set { _txt = value; }
        }

        /// <summary>
        /// enable is kept as a string, separate from the bool On_OFF.
        /// </summary>
        public string enable
        {
            get { return _enable; }
            set { _enable = value; }
        }

        public string channelType
        {
            get { return _channelType; }
            set { _channelType = value; }
        }

        public int index
        {
            get { return _index; }
            set { _index = value; }
        }

        /// <summary>
        /// The product the row belongs to; rows without one are not shown.
        /// </summary>
        public string Identity { get; set; }

        public bool IsDisplay { get; set; }

        public bool On_OFF
        {
            get
            {
                return _on_OFF;
            }

            set { _on_OFF = value; }
        }


        /// <summary>
        /// Identity and IsDisplay are not copied, so a clone has a null Identity and IsDisplay
        /// false until they are set again.
        /// </summary>
        public object Clone()
        {
            return new ChannelFunction()
            {
                proid = proid,
                module = module,
                txt = txt,
                enable = enable,
                channelType = channelType,
                index = index,
                On_OFF = On_OFF,
            };
        }
    }
}
