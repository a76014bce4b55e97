using DevOperate;

namespace Mconsole.Modules.Models.Common
{
    public static partial class MainData
    {
        /// <summary>The selected device's message (CSysMess.CurMess).</summary>
        public static DevMess devMess => CSysMess.CurMess;

        /// <summary>The selected device's record (CSysMess.CurDevRel).</summary>
        public static DevRelatedInfo curDevRel => CSysMess.CurDevRel;

        /// <summary>A long device task (reading the chips, exporting their data) has finished.</summary>
        public static bool LongTask { get; set; }
    }
}
