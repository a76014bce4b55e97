namespace DevOperate.Interfaces
{
    /// <summary>
    /// 协议块(Pro*)所包装的音频参数块
    /// </summary>
    public interface IAudioData<T>
    {
        /// <summary>
        /// 返回包装的参数块本身
        /// </summary>
        T AudioData();
    }

    /// <summary>
    /// 参数块收到设备数据后的整理
    /// </summary>
    public interface IMid
    {
        void Mid();
    }

    /// <summary>
    /// 操作结果
    /// </summary>
    public interface IResult
    {
        /// <summary>
        /// 是否成功
        /// </summary>
        bool Success { get; set; }
        /// <summary>
        /// 结果说明
        /// </summary>
        string Message { get; set; }
    }

    /// <summary>
    /// 带数据的操作结果
    /// </summary>
    public interface IResult<T> : IResult
    {
        T Data { get; set; }
    }
}
