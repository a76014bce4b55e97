
namespace DevOperate
{
    /// <summary>
    /// 文件操作实体类
    /// </summary>
    public class FileType
    {
        /// <summary>
        /// 文件类型
        /// </summary>
        public string FILE_TYPE { get; set; }

    }
}
