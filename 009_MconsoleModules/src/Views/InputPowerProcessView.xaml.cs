/*
 * Constructs the InputPower process button: once InitializeComponent has built the markup, the
 * title is set from the enum name, DisplayOnDevice is hidden, and the view model from the
 * resources receives code, channel and type before being bound.
 */
using DevOperate;
using Mconsole.Modules.ViewModels;
using MconsoleExpression.DataModel;
using System.Windows;

namespace Mconsole.Modules.Views
{
    /// <summary>
    /// Interaction logic for InputPowerProcessView.xaml
    /// </summary>
    public partial class InputPowerProcessView : Mconsole.Controls.Crl.ProcessButton
    {
        private InputPowerProcessViewModel _dataContext;

        public InputPowerProcessView()
        {
            InitializeComponent();
        }

        public InputPowerProcessView(string code, string channel, Enum_Channel_Type type) : base(code, channel, type)
        {
            InitializeComponent();
            this.Title = ExpressionProcessItemViewModel.ProcessNameCode.InputPower.ToString();
            this.DisplayOnDevice.Visibility = Visibility.Hidden;
            this._dataContext = this.Resources["InputPowerProcessViewModel"] as InputPowerProcessViewModel;
            // If the resource is absent or has another type, this constructor sets no DataContext
            // on the view.
            if (_dataContext != null)
            {
                this._dataContext.Code = code;
                this._dataContext.Channel = channel;
                this._dataContext.ChannelType = type;
                this.DataContext = _dataContext;
            }
        }
    }
}
