namespace Mconsole.Controls.Crl
{
    /// <summary>
    /// Icon of an IconButton; None shows no icon.
    /// </summary>
    public enum IconTypeEnum
    {
        None,
    }
}
