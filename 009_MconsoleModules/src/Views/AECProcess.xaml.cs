using DevOperate;
using Mconsole.Controls.Crl;
using Mconsole.Modules.ViewModels;

namespace Mconsole.Modules.Views
{
    /// <summary>
    /// AECProcessView.xaml 的交互逻辑
    /// </summary>
    public partial class AECProcessView : ProcessButton
    {
        AECProcessViewModel _dataContext;
      
        public AECProcessView()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Chains to this() so the XAML is loaded first; then it
        /// sets the title to the code and stores the channel and device type.
        /// </summary>
        public AECProcessView(string code, string channel, Enum_Channel_Type type) : this()
        {
            this.Title = code;
            this._channel = channel;
            this._devtype = type;

        }
    }
}
