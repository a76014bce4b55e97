namespace Mconsole.Commom
{
    /// <summary>
    /// What a dialog did, handed back under CommomParam.ArgOperate.
    /// </summary>
    public enum OperateType
    {
        Open
    }
}
