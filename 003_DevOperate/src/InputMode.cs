/*
 * Keeps an input's numeric mode and maps it to a display name through the parallel arrays
 * ValueList and NameList. A change to Mode raises ModeChanged with the resolved name, so both
 * arrays must be set before Mode is changed.
 */
using AppHelper;
using AppHelper.Attributes;
using System;

namespace DevOperate
{
    public class InputMode : DevBaseModel
    {
        private uint _mode;
        /// <summary>
        /// Mode
        /// </summary>
        [ByteData(1), PresetData("mode")]
        public uint Mode
        {
            get { return _mode; }
            set
            {
                // Assigning the same value raises nothing, but CurrentName is evaluated even with
                // no subscribers.
                if (_mode != value)
                {
                    _mode = value;
                    OnModeChanged(CurrentName);

                }
            }
        }
        public event Action<string> ModeChanged;
        protected void OnModeChanged(string Channel)
        {
            if (ModeChanged != null)
            {
                ModeChanged(Channel);
            }
        }
        private string[] _nameList;
        public string[] NameList
        {
            get { return _nameList; }
            set { _nameList = value; }
        }
        private string[] _valueList;
        public string[] ValueList
        {
            get { return _valueList; }
            set { _valueList = value; }
        }

        /// <summary>
        /// Parses each ValueList entry as uint (non-numeric or negative text throws) and takes the
        /// last index that matches Mode, else 0. Example: ValueList {"0","2","5"}, NameList
        /// {"Mic","Line","Aux"}: Mode 5 gives "Aux", Mode 3 gives "Mic".
        /// </summary>
        public string CurrentName
        {
            get
            {
                int index = 0;
                if (_mode >= 0)
                {
                    for (int i = 0; i < ValueList.Length; i++)
                    {
                        uint value = Convert.ToUInt32(ValueList[i]);
                        if (value == _mode)
                        {
                            index = i;
                        }
                    }
                }
                return NameList[index];

            }

        }
        public event Func<InputMode, string> GetModeName;
        public InputMode Clone()
        {
            // Writing _mode directly skips the setter, so cloning raises no ModeChanged; both
            // arrays are shared with the original, not copied.
            InputMode tempObj = new InputMode();
            tempObj._mode = this.Mode;
            tempObj.ValueList = ValueList;
            tempObj.NameList = NameList;
            return tempObj;
        }
    }
}
