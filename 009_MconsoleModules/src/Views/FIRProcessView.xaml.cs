/*
 * Creates the FIR process button; after the markup loads, the constructor sets the title and hides
 * DisplayOnDevice, then copies code, channel and type onto the resource view model and makes it
 * the DataContext.
 */
using DevOperate;
using Mconsole.Modules.ViewModels;
using MconsoleExpression.DataModel;
using System.Windows;

namespace Mconsole.Modules.Views
{
    /// <summary>
    /// Interaction logic for FIRProcessView.xaml
    /// </summary>
    public partial class FIRProcessView : Mconsole.Controls.Crl.ProcessButton
    {
        private FIRProcessViewModel _dataContext;

        public FIRProcessView()
        {
            InitializeComponent();
        }

        public FIRProcessView(string code, string channel, Enum_Channel_Type type) : base(code, channel, type)
        {
            InitializeComponent();
            // ToString on the enum member gives its name, so the title reads FIR.
            this.Title = ExpressionProcessItemViewModel.ProcessNameCode.FIR.ToString();
            this.DisplayOnDevice.Visibility = Visibility.Hidden;
            this._dataContext = this.Resources["FIRProcessViewModel"] as FIRProcessViewModel;
            this._dataContext.Code = code;
            this._dataContext.Channel = channel;
            this._dataContext.ChannelType = type;
            this.DataContext = _dataContext;
        }
    }
}
