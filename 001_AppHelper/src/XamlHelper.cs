/*
 * Turns a list of objects into a WPF ResourceDictionary and writes it to a .xaml file with
 * indented XML. Each item must expose public properties named "Name" and "Value", which become the
 * resource key and value. The save methods return without writing anything when the list is null
 * or empty, and create the target directory when it is missing.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Xml;
using System.Runtime.CompilerServices;

namespace AppHelper
{
    public class XamlHelper
  {
        ///<summary>
        /// 生成xaml文件格式的值对象 字符串
        /// </summary>
        /// <param name="data">需要生成的屬性值 list</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ResourceDictionary ObjectToXaml<T>(List<T> data)
        {
            var resourceDictionary = new ResourceDictionary();
            foreach (var item in data)
            {
                // A missing Name or Value property throws a NullReferenceException.
                var value = item.GetType().GetProperty("Name").GetValue(item, null);
                var valueType = item.GetType().GetProperty("Value").GetValue(item, null);
                // ResourceDictionary.Add throws on a duplicate or null key, so every Name must be
                // distinct and non-null.
                resourceDictionary.Add(value, valueType);
            }
            return resourceDictionary;
        }

        #region 保存为xaml格式文件
        /// <summary>
        /// 将list 集合保存为xmal文件
        /// </summary>
        /// <typeparam name="T">泛型</typeparam>
        /// <param name="data">集合</param>
        /// <param name="fileName">文件名称</param>
        /// <param name="filePath">路径地址</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SaveThemeXamlfile<T>(List<T> data, string filePath, string fileName)
        {
            if (data == null || data.Count == 0)
            {
                return;
            }
            ResourceDictionary resourceDictionary = ObjectToXaml<T>(data);
            XmlWriterSettings _Settings = new XmlWriterSettings()
            {
                Indent = true, //为了结构性好些，缩进设为true
                NewLineOnAttributes = true //属性占一行
            };

            // CreateDirectory returns the existing directory unchanged, so no existence check is
            // needed.
            var placefile = Directory.CreateDirectory(filePath);

            var path = placefile.FullName;
            var newFile = Path.Combine(path, fileName + ".xaml");
            // XmlWriter.Create overwrites any existing file with the same name.
            XmlWriter writer = XmlWriter.Create(newFile, _Settings);
            System.Windows.Markup.XamlWriter.Save(resourceDictionary, writer);
            // Closing the writer flushes the XAML to disk, and the file is complete only after
            // this call.
            writer.Close();
        }

        /// <summary>
        /// 将list 集合保存为xmal文件
        /// </summary>
        /// <typeparam name="T">类型</typeparam>
        /// <param name="data">集合</param>
        /// <param name="pathName">路径</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SaveThemeXamlfile<T>(List<T> data, string pathName)
        {
            if (data == null || data.Count == 0)
            {
                return;
            }


            // A bare file name has an empty directory part, which is replaced by the current
            // directory below.
            var filePath = Path.GetDirectoryName(pathName);
            var fileName = Path.GetFileNameWithoutExtension(pathName);
            var extName = Path.GetExtension(pathName);
            ResourceDictionary resourceDictionary = ObjectToXaml<T>(data);
            XmlWriterSettings _Settings = new XmlWriterSettings()
            {
                Indent = true, //为了结构性好些，缩进设为true
                NewLineOnAttributes = true //属性占一行
            };

            var placefile = Directory.CreateDirectory(string.IsNullOrEmpty(filePath) ? Directory.GetCurrentDirectory() : filePath);
            var path = placefile.FullName;
            // The caller's extension is kept as given: "themes/dark.xaml" gives dark.xaml, while
            // "themes/dark" produces a file with no extension.
            var newFile = Path.Combine(path, fileName + extName);
            XmlWriter writer = XmlWriter.Create(newFile, _Settings);
            System.Windows.Markup.XamlWriter.Save(resourceDictionary, writer);
            writer.Close();
        }

        /// <summary>
        /// 将list 集合保存为xmal文件
        /// </summary>
        /// <typeparam name="T">泛型</typeparam>
        /// <param name="data">集合</param>
        /// <param name="fileName">文件名称</param>
        /// <param name="filePath">路径地址</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SaveXamlfile<T>(List<T> data, string filePath, string fileName)
        {
            // Same behaviour as the three-argument SaveThemeXamlfile: ".xaml" is always appended
            // to fileName.
            if (data == null || data.Count == 0)
            {
                return;
            }
            ResourceDictionary resourceDictionary = ObjectToXaml<T>(data);
            XmlWriterSettings _Settings = new XmlWriterSettings()
            {
                Indent = true, //为了结构性好些，缩进设为true
                NewLineOnAttributes = true //属性占一行
            };

            var placefile = Directory.CreateDirectory(filePath);

            var path = placefile.FullName;
            var newFile = Path.Combine(path, fileName + ".xaml");

            // Opening the writer creates or truncates the target file before the dictionary is
            // saved into it.
            XmlWriter writer = XmlWriter.Create(newFile, _Settings);
            System.Windows.Markup.XamlWriter.Save(resourceDictionary, writer);
            writer.Close();
        }

        #endregion
    }
}
