/*
 * FrameAttribute is a custom attribute that carries an optional name and get and set function
 * indexes of type DevOperate.CFunIndex. ConnInfoModel is a plain holder of connection settings:
 * connection type, network port and IP, plus serial port name, BudeRate and data bits.
 */
using System;

namespace PeltaNix.Model
{
    public class FrameAttribute : Attribute
    {
        public string Name { get; set; }
        public DevOperate.CFunIndex GetFun { get; set; }
        public DevOperate.CFunIndex SetFun { get; set; }
        public FrameAttribute(string name, DevOperate.CFunIndex getfun)
        {
            this.Name = name;
            this.GetFun = getfun;
        }
        /// <summary>
        /// Only the arguments passed are assigned, so Name and SetFun keep their defaults unless
        /// given as named arguments where the attribute is applied.
        /// </summary>
        public FrameAttribute(DevOperate.CFunIndex getfun)
        {
            this.GetFun = getfun;
        }
        public FrameAttribute(DevOperate.CFunIndex getfun, DevOperate.CFunIndex setFun)
        {
            this.GetFun = getfun;
            this.SetFun = setFun;
        }
    }
    public class ConnInfoModel
    {
        public string Name { get; set; }
        public ConnType ConnectType { get; set; }
        public int NetPort { get; set; }
        public string IP { get; set; }
        public string PortName { get; set; }
        public int BudeRate { get; set; }
        public int DataBits { get; set; }
        public ConnInfoModel()
        {

        }
    }
}
