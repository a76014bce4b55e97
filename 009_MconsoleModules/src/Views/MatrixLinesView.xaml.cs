/*
 * Binds a view to the view model under its MatrixLinesViewModel resource after recording the
 * activated node code and channel type on it; the parameterless constructor only loads markup.
 */
using Calvonia.Modules.ViewModels;

namespace Mconsole.Modules.Views
{
    /// <summary>
    /// Interaction logic for MatrixLinesView.xaml
    /// </summary>
    public partial class MatrixLinesView
    {
        public MatrixLinesView()
        {
            InitializeComponent();
        }

        public MatrixLinesView(string code, DevOperate.Enum_Channel_Type type)
        {
            InitializeComponent();
            var dataContext = this.Resources["MatrixLinesViewModel"] as MatrixLinesViewModel;
            dataContext.ActivatedNodeCode = code;
            dataContext.ActivatedChannelType = type;
            this.DataContext = dataContext;
        }
    }
}
