namespace DevOperate
{
    /// <summary>
    /// 主题配置表定义
    /// </summary>
    public class Themes_DB:DatabaseModel
	{
        /// <summary>
        /// 公司代码
        /// </summary>
		public string company { get; set; }

		/// <summary>
		/// 主题名称
		/// </summary>
		public string theme_name { get; set; }
        /// <summary>
        /// 主题号
        /// </summary>
        public string theme_code { get; set; }
		/// <summary>
		/// 是否启用
		/// </summary>
		public int enable { get; set; }
		/// <summary>
		/// 语言包key
		/// </summary>
		public string lang_key { get; set; }
		/// <summary>
		/// Unlike the other index fields it has no initializer, but a new record still starts at 0,
		/// the int default.
		/// </summary>
		public int index { get; set; }
		public int editable { get; set; }
		public string remarks { get; set; }

		#region 构造函数
		public Themes_DB() { }
		#endregion
	}
}
