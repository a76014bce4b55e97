using Prism.Events;

namespace DevOperate
{
    /// <summary>
    /// 模块表
    /// </summary>
    public class ModuleTable
    {
        /// <summary>
        /// 模块DA3013A
        /// </summary>
        public static string DA3013A = $"{Enum_Model.DA3013}_{ (int)Enum_ModelModule.轨道A}";

        /// <summary>
        /// 模块DA3013B
        /// </summary>
        public static string DA3013B = $"{Enum_Model.DA3013}_{ (int)Enum_ModelModule.轨道B}";

        /// <summary>
        /// 模块DA3022A
        /// </summary>
        public static string DA3022A = $"{Enum_Model.DA3022}_{ (int)Enum_ModelModule.轨道A}";

        /// <summary>
        /// 模块DA3022B
        /// </summary>
        public static string DA3022B = $"{Enum_Model.DA3022}_{ (int)Enum_ModelModule.轨道B}";

        /// <summary>
        /// 模块DA3024A
        /// </summary>
        public static string DA3024A = $"{Enum_Model.DA3024}_{ (int)Enum_ModelModule.轨道A}";
        /// <summary>
        /// 模块DA3024B
        /// </summary>
        public static string DA3024B = $"{Enum_Model.DA3024}_{ (int)Enum_ModelModule.轨道B}";

        /// <summary>
        /// 模块DA3048
        /// </summary>
        public static string DA3048 = $"{Enum_Model.DA3048}";

        /// <summary>
        /// 模块DA3044
        /// </summary>
        public static string DA3044 = $"{Enum_Model.DA3044}";

        /// <summary>
        /// 模块DA3046
        /// </summary>
        public static string DA3046 = $"{Enum_Model.DA3046}";

        /// <summary>
        /// 模块DA3088
        /// </summary>
        public static string DA3088 = $"{Enum_Model.DA3088}";
    }
}
