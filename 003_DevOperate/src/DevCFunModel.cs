/*
 * Plain settable data: a numeric ID plus names, descriptions and two text values defaulting to "0"
 * and "1".
 */
using Prism.Mvvm;

namespace DevOperate
{
    public class DevCFunModel
    {
        public uint FunID { get ; set ; }
        public string FunVal { get; set; } = "0";
        public string FunName { get; set; }
        public string FunDescription { get; set; }
        public string DevIDList { get; set; } = "1";
        public string DevIDDescription { get; set; }
    }
}
