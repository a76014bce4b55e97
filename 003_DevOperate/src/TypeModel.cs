namespace DevOperate
{
    /// <summary>
    /// Here index is a string, unlike the int index on the theme records, so sorting by it compares
    /// text.
    /// </summary>
    public partial class TypeModel : DatabaseModel
	{
		/// <summary>
		/// 编号主键
		/// </summary>
		public string device_code { get; set; }
		/// <summary>
		/// 参数类型
		/// </summary>
		public string param_type { get; set; }
		/// <summary>
		/// 名称
		/// </summary>
		public string param_name { get; set; }
		/// <summary>
		/// 参数值
		/// </summary>
		public string param_value { get; set; }
		/// <summary>
		/// 语言包键值对
		/// </summary>
		public string lang_key { get; set; }
		/// <summary>
		/// 排序
		/// </summary>
		public string index { get; set; }
		/// <summary>
		/// 备注
		/// </summary>
		public string remarks { get; set; }

		#region 构造函数
		public TypeModel() { }
		#endregion
	}
}
