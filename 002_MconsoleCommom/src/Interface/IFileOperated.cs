namespace Mconsole.Commom.Interface
{
    /// <summary>
    /// 文件相关的的泛型操作类
    /// </summary>
    public interface IFileOperated
    {
        /// <summary>
        /// 文件的导入
        /// </summary>
        void Import();

        /// <summary>
        /// 文件的导出
        /// </summary>
        void Export();

        /// <summary>
        /// 取消
        /// </summary>
        void Cancel();
    }
}
