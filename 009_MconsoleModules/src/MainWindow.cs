using Mconsole.Controls.Crl;

namespace Mconsole.Modules
{
    /// <summary>
    /// Base of the program's shell window (007 derives from it); its key names the device the
    /// home screen shows.
    /// </summary>
    public class MainWindow : MCWindow
    {
    }
}
