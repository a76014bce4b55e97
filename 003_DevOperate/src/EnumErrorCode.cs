namespace DevOperate
{
    /// <summary>
    /// Outcome of a device operation.
    /// </summary>
    public enum EnumErrorCode
    {
        Success,
        Failed
    }
}
