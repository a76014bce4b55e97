namespace Calvonia.Controls.Crl
{
    /// <summary>
    /// Mconsole.Controls.Crl.BorderButton under the Calvonia name its users give.
    /// </summary>
    public class BorderButton : Mconsole.Controls.Crl.BorderButton
    {
    }
}
