namespace Mconsole.Commom.Enums
{
    /// <summary>
    /// The functions of a gain panel's menu: read the selected channel back, read every channel
    /// back, reset the selected channel.
    /// </summary>
    public enum EnumFunction
    {
        Sync_History,
        Sync_All,
        Reset,
    }
}
