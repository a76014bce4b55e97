/*
 * A ScrollViewer that only switches to the default style keyed by its own type, keeping the
 * inherited scrolling.
 */
using System.Windows;
using System.Windows.Controls;

namespace Mconsole.Controls.Crl
{
    public class MCScrollViewer : ScrollViewer
    {
        static MCScrollViewer()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(MCScrollViewer), new FrameworkPropertyMetadata(typeof(MCScrollViewer)));
        }
    }
}
