namespace Mconsole.Commom.Communication
{
    /// <summary>
    /// Members have no explicit values and number from 0 in declared order, so inserting or
    /// reordering one changes every stored or sent number after it.
    /// </summary>
    public enum ReadMark
    {
        /// <summary>
        /// 在线
        /// </summary>
        Online,
        /// <summary>
        /// 读参
        /// </summary>
        Read,
        /// <summary>
        /// 加载出厂参数
        /// </summary>
        LoadFact,
        /// <summary>
        /// 保存到出厂
        /// </summary>
        SaveFact,
        /// <summary>
        /// 需要加载文件的,这个标志用于区分文件加载地址
        /// </summary>
        LoadFile,
        /// <summary>
        /// 复制
        /// </summary>
        Copy,
        /// <summary>
        /// 读全部参数
        /// </summary>
        ReadAll,
        /// <summary>
        /// 刷新所有UI基础参数(比如RMS Pak Peak等)
        /// Refresher.cs
        /// </summary>
        Refresh,
        /// <summary>
        /// 加载频道参数
        /// </summary>
        LoadChannel,
        /// <summary>
        /// 复制频道参数
        /// </summary>
        CopyChannel,
        /// <summary>
        /// 同步有关联参数
        /// </summary>
        SyncData
    }
}
