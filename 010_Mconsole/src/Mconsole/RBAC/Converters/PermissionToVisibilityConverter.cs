/*
 * Value converters for XAML bindings. PermissionToVisibilityConverter asks the IPermissionService
 * resolved from Prism's container whether the current user holds a code, and collapses the element
 * if not. The others map a bool to a font weight, or null and empty values to Visible or
 * Collapsed. None of the ConvertBack methods reads its input.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using Mconsole.RBAC.Interface;
using Prism.Ioc;

namespace Mconsole.RBAC.Converters
{
    /// <summary>
    /// 权限可见性转换器
    /// </summary>
    public class PermissionToVisibilityConverter : IValueConverter
    {
        /// <summary>
        /// The permission code is the converter parameter, or else the bound value; the element is
        /// collapsed when the current user does not hold it.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The parameter wins: with ConverterParameter set, the bound value is ignored. With no
            // string from either, the code is null, which PermissionService allows, so the result
            // is Visible.
            string permissionCode = parameter as string ?? value as string;
            return ContainerLocator.Container.Resolve<IPermissionService>().HasPermission(permissionCode)
                ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return System.Windows.Visibility.Visible;
        }
    }

    /// <summary>
    /// 布尔值到字体粗细转换器（用于菜单项显示）
    /// </summary>
    public class BoolToFontWeightConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only a boxed true gives Bold; false, null or any non-bool value gives Normal.
            return value is bool b && b ? System.Windows.FontWeights.Bold : System.Windows.FontWeights.Normal;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return false;
        }
    }

    /// <summary>
    /// 空值到可见性转换器
    /// </summary>
    public class NullToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any non-null value shows the element, including an empty string or false.
            return value == null ? System.Windows.Visibility.Collapsed : System.Windows.Visibility.Visible;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }

    /// <summary>
    /// 非空值到可见性转换器
    /// </summary>
    public class NotNullToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The inverse of NullToVisibilityConverter: the element is shown only while the value
            // is null.
            return value == null ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }

    /// <summary>
    /// 字符串空值到可见性转换器
    /// </summary>
    public class StringNullOrEmptyToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A non-string value becomes null through the as cast and so collapses the element, as
            // do null and ""; text of only spaces stays visible.
            string str = value as string;
            return string.IsNullOrEmpty(str) ? System.Windows.Visibility.Collapsed : System.Windows.Visibility.Visible;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
