namespace Mconsole.Modules
{
    /// <summary>
    /// The style manager the panels share (MainModule registers one).
    /// </summary>
    public class StyleManger
    {
    }
}
