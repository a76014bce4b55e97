using System.Windows;
using System.Windows.Controls;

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
        /// Always returns null for any item, so the container's default template is used.
        /// </summary>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
           

            return null;
        }
    }
}
