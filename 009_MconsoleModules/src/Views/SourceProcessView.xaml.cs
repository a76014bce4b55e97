namespace Mconsole.Modules.Views
{
    /// <summary>
    /// SourceProcessView.xaml 的交互逻辑
    /// </summary>
    public partial class SourceProcessView 
    {
        public SourceProcessView()
        {
            // This view sets no DataContext in code.
            InitializeComponent();
        }
    }
}
