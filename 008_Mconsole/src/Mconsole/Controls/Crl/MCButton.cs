namespace Mconsole.Controls.Crl
{
    /// <summary>
    /// The Calvonia.Controls.Crl button and check box under the name the screens use.
    /// </summary>
    public class MCButton : Calvonia.Controls.Crl.MCButton
    {
    }

    public class MCCheckBox : Calvonia.Controls.Crl.MCCheckBox
    {
    }
}
