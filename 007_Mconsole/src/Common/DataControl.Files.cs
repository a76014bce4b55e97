using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;

namespace Mconsole.Common
{
    public partial class DataControl
    {
        /// <summary>Folder of a kind of resource for a language, under the program's folder.</summary>
        public static string GetCurrentFilePath(string folder, string isoLanguage)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, folder, isoLanguage ?? string.Empty);
        }

        /// <summary>Text of a start-up message; no language pack ships, so the key is the text.</summary>
        private static string I18N(string key)
        {
            return key;
        }
    }

    public static class CollectionExtensions
    {
        public static ObservableCollection<T> ToObservableCollection<T>(this IEnumerable<T> source)
        {
            return new ObservableCollection<T>(source);
        }
    }
}
