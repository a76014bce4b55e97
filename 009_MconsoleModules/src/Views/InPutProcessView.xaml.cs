/*
 * Binds the view to the view model from its resources first, then copies code, channel and type
 * onto that same instance; the base button gets the same values, but this constructor sets no
 * title and leaves DisplayOnDevice as the markup defines it.
 */
using DevOperate;
using Mconsole.Modules.ViewModels;

namespace Mconsole.Modules.Views
{
    /// <summary>
    /// Interaction logic for InPutProcessView.xaml
    /// </summary>
    public partial class InPutProcessView : Mconsole.Controls.Crl.ProcessButton
    {
        private InPutProcessViewModel _dataContext;

        public InPutProcessView()
        {
            InitializeComponent();
        }

        public InPutProcessView(string code, string channel,Enum_Channel_Type type):base(code, channel, type)
        {
            InitializeComponent();
            this.DataContext = this.Resources["InPutProcessViewModel"] as InPutProcessViewModel;
            this._dataContext =DataContext as InPutProcessViewModel;
            this._dataContext.Code = code;
            this._dataContext.Channel = channel;
            this._dataContext.ChannelType = type;
        }
    }
}
