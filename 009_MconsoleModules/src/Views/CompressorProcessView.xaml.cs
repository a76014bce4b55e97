/*
 * Sets up the Compressor process button by loading its markup, then pulling the view model out of
 * the view's resources and giving it the channel's code, channel and type, the same values the
 * base button receives.
 */
using DevOperate;
using Mconsole.Modules.ViewModels;
using MconsoleExpression.DataModel;
using System.Windows;

namespace Mconsole.Modules.Views
{
    /// <summary>
    /// Interaction logic for CompressorProcessView.xaml
    /// </summary>
    public partial class CompressorProcessView : Mconsole.Controls.Crl.ProcessButton
    {
        private CompressorProcessViewModel _dataContext;
        public CompressorProcessView()
        {
            InitializeComponent();
        }

        public CompressorProcessView(string code, string channel,Enum_Channel_Type type):base(code, channel, type)
        {
            InitializeComponent();
            // The title is the enum member's name as text, here Compressor.
            this.Title = ExpressionProcessItemViewModel.ProcessNameCode.Compressor.ToString();
            this.DisplayOnDevice.Visibility = Visibility.Hidden;
            this._dataContext = this.Resources["CompressorProcessViewModel"] as CompressorProcessViewModel;
            // A failed lookup leaves the view without a DataContext assigned by this constructor.
            if (_dataContext != null) { 
            this._dataContext.Code = code;
                this._dataContext.Channel = channel;
            this._dataContext.ChannelType = type;
            this.DataContext = _dataContext;
            }
        }
    }
}
