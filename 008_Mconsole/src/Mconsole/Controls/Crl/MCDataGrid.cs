/*
 * Subclasses DataGrid only so that its default look comes from a theme style keyed by MCDataGrid.
 */
using System.Windows;
using System.Windows.Controls;

namespace Mconsole.Controls.Crl
{
    public class MCDataGrid : DataGrid
    {

        static MCDataGrid()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(MCDataGrid), new FrameworkPropertyMetadata(typeof(MCDataGrid)));

        }

        public MCDataGrid() { }
    }
}
