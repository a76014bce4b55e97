using DevOperate.Interfaces;

namespace DevOperate
{
    /// <summary>
    /// 响应接口实现类
    /// </summary>
    public partial class Result : IResult
    {
        ///<inheritdoc/>
        public bool Success { get; set; }
        ///<inheritdoc/>
        public string Message { get; set; }
    }

    /// <summary>
    /// 响应接口实现类
    /// </summary>
    ///<typeparam name="T"></typeparam>
    public class Result <T>:Result,IResult<T>
    {
        ///<inheritdoc/>
        public T Data { get; set; }
    }
}
