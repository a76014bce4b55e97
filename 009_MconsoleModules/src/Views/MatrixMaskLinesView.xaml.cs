/*
 * Loads the markup, then sets ActivatedNodeCode and ActivatedChannelType on the resource view
 * model before binding it, so the first binding pass sees both values; no base constructor
 * receives them here.
 */
using DevOperate;
using Calvonia.Modules.ViewModels;

namespace Mconsole.Modules.Views
{
    /// <summary>
    /// Interaction logic for MatrixMaskLinesView.xaml
    /// </summary>
    public partial class MatrixMaskLinesView
    {
        public MatrixMaskLinesView()
        {
            InitializeComponent();
        }

        public MatrixMaskLinesView(string code, Enum_Channel_Type type)
        {
            InitializeComponent();
            var dataContext = this.Resources["MatrixMaskLinesViewModel"] as MatrixMaskLinesViewModel;
            dataContext.ActivatedNodeCode = code;
            dataContext.ActivatedChannelType = type;
            this.DataContext = dataContext;
        }
    }
}
