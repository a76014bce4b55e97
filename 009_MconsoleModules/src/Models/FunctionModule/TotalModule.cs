using DevOperate;
using Mconsole.Commom.DAL;
using System.Collections.Generic;

namespace Mconsole.Modules.Models.FunctionModule
{
    /// <summary>The whole-device (total) settings of the total gain panel.</summary>
    public static class TotalModule
    {
        /// <summary>The channel functions the total panel offers: the stored channel function rows.</summary>
        public static List<ChannelFunction> TotalCreatParame => new ChannelFunctionDAL().GetData();
    }
}
