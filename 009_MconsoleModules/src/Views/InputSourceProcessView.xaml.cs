/*
 * Sets up the InputSource process button: the constructor loads markup, titles the button, hides
 * DisplayOnDevice, and fills the view model stored in the resources with code, channel and type
 * before making it the DataContext.
 */
using DevOperate;
using Mconsole.Modules.ViewModels;
using MconsoleExpression.DataModel;
using System.Windows;

namespace Mconsole.Modules.Views
{
    /// <summary>
    /// Interaction logic for InputSourceProcessView.xaml
    /// </summary>
    public partial class InputSourceProcessView : Mconsole.Controls.Crl.ProcessButton
    {
        private InputSourceProcessViewModel _dataContext;

        public InputSourceProcessView()
        {
            InitializeComponent();
        }

        public InputSourceProcessView(string code, string channel,Enum_Channel_Type type):base(code, channel, type)
        {
            InitializeComponent();
            this.Title = ExpressionProcessItemViewModel.ProcessNameCode.InputSource.ToString();
            this.DisplayOnDevice.Visibility = Visibility.Hidden;
            // With a null result, as on a missing key or another type, the view model is neither
            // configured nor bound.
            this._dataContext = this.Resources["InPutSourceProcessViewModel"] as InputSourceProcessViewModel;
            if (_dataContext != null) {
                this._dataContext.Code = code;
                this._dataContext.Channel = channel;
                this._dataContext.ChannelType = type;
                this.DataContext = _dataContext;
            }
        }
    }
}
