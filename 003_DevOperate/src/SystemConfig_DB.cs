namespace DevOperate
{
    /// <summary>
    /// 系统配置
    /// </summary>
    public class SystemConfig_DB
	{
		/// <summary>
		/// id
		/// </summary>
		public string id { get; set; }
		/// <summary>
		/// 创建人
		/// </summary>
		public string create_by { get; set; }
		/// <summary>
		/// 创建时间
		/// </summary>
		public string create_date { get; set; }
		/// <summary>
		/// 修改人
		/// </summary>
		public string update_by { get; set; }
		/// <summary>
		/// 修改时间
		/// </summary>
		public string update_date { get; set; }
		/// <summary>
		/// 是否删除
		/// </summary>
		public int isdelete { get; set; } = 0;
		/// <summary>
		/// 系统类型
		/// </summary>
		public string system_type { get; set; }
		/// <summary>
		/// 配置Key
		/// </summary>
		public string config_key { get; set; }
		/// <summary>
		/// 配置值
		/// </summary>
		public string config_value { get; set; }
		/// <summary>
		/// 是否加密
		/// </summary>
		public int is_encrypted { get; set; }
		/// <summary>
		/// 排序
		/// </summary>
		public int index { get; set; } = 0;
		/// <summary>
		/// 备注
		/// </summary>
		public string remarks { get; set; }
		#region 构造函数
		/// <summary>
		/// Adding another constructor would remove the implicit parameterless one, which SQLite-net
		/// needs to create records. isdelete and index start at 0 either way.
		/// </summary>
		public SystemConfig_DB() { }
		#endregion
	}
}
