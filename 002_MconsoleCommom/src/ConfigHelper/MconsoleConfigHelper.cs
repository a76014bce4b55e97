using System.Collections.Generic;
using System.Linq;
using Mconsole.Commom.DAL;
using Mconsole.Commom.Models.Database;

namespace Mconsole.Commom.ConfigHelper
{
    /// <summary>
    /// The device home screen's configuration, read from the function table (FunctionDAL): a row
    /// of function_type 0 is a function bar, a row of function_type 1 a row of process tiles that
    /// belongs to the bar named by its link_Key.
    /// </summary>
    public class MconsoleConfigHelper
    {
        public static MconsoleConfigHelper Instance { get; } = new MconsoleConfigHelper();

        /// <summary>Function bars of the device type (device_code).</summary>
        public IEnumerable<FunctionConfiguration> GetDeviceFunctions(int model)
        {
            return new FunctionDAL().GetData(model).Where(p => p.function_type == 0);
        }

        /// <summary>Process tile rows of the device type (device_code).</summary>
        public IEnumerable<FunctionConfiguration> GetDeviceProcesss(int model)
        {
            return new FunctionDAL().GetData(model).Where(p => p.function_type == 1);
        }
    }
}
