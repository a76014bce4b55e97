namespace Mconsole.Commom
{
    /// <summary>
    /// Keys of the dialog parameters that dialogs hand back and forth.
    /// </summary>
    public static class CommomParam
    {
        public const string ArgOK = "ArgOK";
        public const string ArgCancel = "ArgCancel";
        public const string ArgOperate = "ArgOperate";
        public const string OperateChannelCopy = "OperateChannelCopy";
        public const string OperateDeviceCopy = "OperateDeviceCopy";
    }
}
