/*
 * Computes a left margin for a tree item from its nesting depth, adding 10 units for each
 * TreeViewItem found between the item and its TreeView.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace ToolModule.Converter
{
    public class IndentConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            double indent = 10;
            double totalIndent = 0;
            UIElement element = value as System.Windows.Controls.TreeViewItem;
            // Walks up the visual tree. A top-level item meets no TreeViewItem ancestor and gets
            // 0, while a third-level item meets two and gets 20. A value that isn't a TreeViewItem
            // yields a zero margin.
            while (element != null && !(element is System.Windows.Controls.TreeView))
            {
                element = VisualTreeHelper.GetParent(element) as UIElement;
                // 判断是否为 TreeViewItem 类型
                if (element != null && element.GetType() == typeof(System.Windows.Controls.TreeViewItem))
                    // 累加计算
                    totalIndent += indent;
            }
            // 返回缩进值
            return new Thickness(totalIndent, 0, 0, 0);

        }


        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
