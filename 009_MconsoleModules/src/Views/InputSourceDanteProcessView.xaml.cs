/*
 * Creates the InputSourceDante process button, pairing the base button's code, channel and type
 * with a view model taken from the view's resources; the model is filled with those values and
 * then bound. The parameterless constructor only runs InitializeComponent.
 */
using DevOperate;
using Mconsole.Modules.ViewModels;
using MconsoleExpression.DataModel;
using System.Windows;

namespace Mconsole.Modules.Views
{
    /// <summary>
    /// Interaction logic for InputSourceDanteProcessView.xaml
    /// </summary>
    public partial class InputSourceDanteProcessView : Mconsole.Controls.Crl.ProcessButton
    {
        private InputSourceDanteProcessViewModel _dataContext;
        public InputSourceDanteProcessView()
        {
            InitializeComponent();
        }

        public InputSourceDanteProcessView(string code, string channel,Enum_Channel_Type type):base(code, channel, type)
        {
            InitializeComponent();
            // The title is the InputSourceDante enum member's name.
            this.Title = ExpressionProcessItemViewModel.ProcessNameCode.InputSourceDante.ToString();
            this.DisplayOnDevice.Visibility = Visibility.Hidden;
            this._dataContext = this.Resources["InputSourceDanteProcessViewModel"] as InputSourceDanteProcessViewModel;
            // Configuration and binding are skipped when the lookup yields null.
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
