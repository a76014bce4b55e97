namespace DevOperate.Interfaces
{
    public enum ResultCode
    {
        Success,
        OperationFailed
    }

    /// <summary>An operation's result with its code; it succeeded when the code is Success.</summary>
    public class OResult : IResult
    {
        public OResult(ResultCode code, string message)
        {
            Code = code;
            Message = message;
        }

        public ResultCode Code { get; }

        public bool Success { get => Code == ResultCode.Success; set { } }

        public string Message { get; set; }
    }
}
