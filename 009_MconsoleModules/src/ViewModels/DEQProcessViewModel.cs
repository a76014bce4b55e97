using DevOperate;
using System.Windows;
using Mconsole.Controls;
using System.Windows.Controls;
using Prism.Events;
using Prism.Ioc;
using Mconsole.Controls.Controls.DEQWindow;
using Prism.Common;
using AppHelper;

namespace Mconsole.Modules.ViewModels
{
    /// <summary>
    /// View model for the equaliser block. CreateData binds nothing here.
    /// </summary>
    public class DEQProcessViewModel : ProcessViewModelBase
    {
        public override void CreateData()
        {
        }
    }
}
