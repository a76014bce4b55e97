using System.Windows;
using System.Windows.Controls;
using Mconsole.Modules.ViewModels.Wins.Group;

namespace Mconsole.Modules.Views.Wins.Group
{
    /// <summary>
    /// Holds separate templates for group rows and device rows.
    /// </summary>
    public class GroupTemplateSelector : DataTemplateSelector
    {
     

        public DataTemplate GroupItemTemplate { get; set; }

        public DataTemplate DeviceItemTemplate { get; set; }

        /// <summary>
        /// A row with member devices (GroupModel.Node) is a group row; any other row is a device row.
        /// </summary>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (item is GroupModel model)
                return model.IsNode ? GroupItemTemplate : DeviceItemTemplate;
            return base.SelectTemplate(item, container);
        }
    }
}
