/*
 * Plain settable record describing one parameter: the proid and module it belongs to, its name,
 * channel type and data type, numeric min, max and step, a fixed value, range and default held as
 * strings, a unit, an enable flag held as a string, the Key and Path of its source, and a remark.
 * No setter validates input or raises a change notification, so values are kept exactly as
 * assigned.
 */
using DevOperat;


namespace DevOperate
{
    public partial class ParamModel
    {
        private int _proid;

        public int proid
        {
            get { return _proid; }
            set { _proid = value; }
        }
        private string _module;

        public string module
        {
            get { return _module; }
            set { _module = value; }
        }

        private string _parmname;

        public string parmname
        {
            get { return _parmname; }
            set { _parmname = value; }
        }
        private string _chntype;
        public string chntype
        {
            get { return _chntype; }
            set { _chntype = value; }
        }

        private string _datatype;

        public string datatype
        {
            get { return _datatype; }
            set { _datatype = value; }
        }
        /// <summary>
        /// Nothing keeps minvalue at or below maxvalue, nor step above zero; callers must check
        /// ranges themselves.
        /// </summary>
        private double _minvalue;

        public double minvalue
        {
            get { return _minvalue; }
            set { _minvalue = value; }
        }
        private double _maxvalue;

        public double maxvalue
        {
            get { return _maxvalue; }
            set { _maxvalue = value; }
        }
        private string _fixedval;

        public string fixedval
        {
            get { return _fixedval; }
            set { _fixedval = value; }
        }
        /// <summary>
        /// valrange, fixedval and defvalue are kept as raw strings, so turning them into numbers is
        /// left to the caller.
        /// </summary>
        private string _valrange;

        public string valrange
        {
            get { return _valrange; }
            set { _valrange = value; }
        }
        private string _defvalue;

        public string defvalue
        {
            get { return _defvalue; }
            set { _defvalue = value; }
        }

        private double _step;

        public double step
        {
            get { return _step; }
            set { _step = value; }
        }
        private string _unit;

        public string unit
        {
            get { return _unit; }
            set { _unit = value; }
        }

        /// <summary>
        /// enable is a string rather than a bool, so any text can be stored and callers must
        /// interpret it.
        /// </summary>
        private string _enable;
        public string enable
        {
            get { return _enable; }
            set { _enable = value; }
        }
        /// <summary>
        /// The device file the row was read from: its key and path.
        /// </summary>
        public string Key { get; set; }

        public string Path { get; set; }

        private string _rem;

        public string rem
        {
            get { return _rem; }
            set { _rem = value; }
        }

    }
}
