/*
 * Models theme parameter rows in the SQLite table ThemeParameter, each linking a theme code and
 * module code to a key, value and resource type. The base class holds the row fields and tags key,
 * val and resource_type with Xaml attributes. The derived class maps to the same table and adds a
 * module name and index. Each class has a Clone that copies its string fields into a new instance.
 */
using AppHelper;
using AppHelper.Model;
using System;

namespace DevOperate
{
    /// <summary>
    /// Both classes implement ICloneable, so Clone called through the interface on this type
    /// returns a ThemeParameter_DB that keeps module_name and module_index. Called through a
    /// ThemeParameter reference, it runs the base Clone, which leaves them out.
    /// </summary>
    [SQLite.Table("ThemeParameter")]
    public class ThemeParameter_DB : ThemeParameter, ICloneable
    {
        /// <summary>
        /// 模块名称
        /// 开关机广告配置：main_shuto_ad_config
        /// 界面显示配置：main_display_config
        /// 播控设备：speak_equipment
        /// 登录界面：Login_Display_Config
        /// 层管理：layer_manage
        /// 更新设备组件：public_update_equipment
        /// 车箱管理界面：main_theatre_manage
        /// 共享设备管理：judgeshare
        /// IOC区域配置：javaioccenter
        /// 设备和区域的添加：configinfotowcf
        /// 权限配置：rolecodeface
        /// 业务功能权限：busunessauth
        /// </summary>
        public string module_name { get; set; }
        public string module_index { get; set; }

        /// <summary>
        /// 复制
        /// </summary>
        /// <returns></returns>
        public object Clone() => new ThemeParameter_DB() { theme_code = theme_code, module_code = module_code, key = key, val = val, resource_type = resource_type, resource_name = resource_name, lang_key = lang_key, names_pace = names_pace,module_name=module_name,module_index=module_index };
    }
    [SQLite.Table("ThemeParameter")]
    public class ThemeParameter : DatabaseModel, ICloneable
	{
		/// <summary>
		/// 主题号
		/// </summary>
		public string theme_code { get; set; }
		/// <summary>
		/// 模块编号主键
		/// EquipmentModule_DB表的theme_module表
		/// </summary>
		public string module_code { get; set; }
        [Xaml(XamlTypeEnum.Style)]
        public string key { get; set; }
        [Xaml(XamlTypeEnum.Src)]
        public string val { get; set; }
        [Xaml(XamlTypeEnum.Type)]
        public string resource_type { get; set; }
		public string resource_name { get; set; }
		/// <summary>
		/// 语言包key
		/// </summary>
		public string lang_key { get; set; }
		/// <summary>
		/// 命名空间
		/// </summary>
		public string names_pace { get; set; }
		/// <summary>
		/// Neither Clone copies index or remarks, so a copy has index 0 and remarks null.
		/// </summary>
		public int index { get; set; } = 0;
		public string remarks { get; set; }
		#region 复制
		/// <summary>
		/// 复制
		/// </summary>
		/// <returns></returns>
		public object Clone() => new ThemeParameter() { theme_code = theme_code, module_code = module_code, key = key, val = val, resource_type = resource_type, resource_name = resource_name, lang_key = lang_key, names_pace = names_pace };
        #endregion
    }
}
