/*
 * Collects resource dictionaries under theme names. ApplyTheme swaps the chosen theme's dictionary
 * into the application's merged resources in place of the one applied before. Other merged
 * dictionaries are left alone.
 */
using Mconsole.Themes.Interface;
using System;
using System.Collections.Generic;
using System.Windows;

namespace Mconsole.Themes.Service
{
    /// <summary>
    /// 主题服务：按名称登记主题资源，应用时以它替换应用程序资源中上一次应用的主题
    /// </summary>
    public class ThemeService : ITheme
    {
        private readonly Dictionary<string, ResourceDictionary> _themes = new Dictionary<string, ResourceDictionary>();
        private ResourceDictionary _applied;

        public void RegisterTheme(string themeName, string assemblyName, string resourcePath)
        {
            var source = new Uri($"pack://application:,,,/{assemblyName};component/{resourcePath.TrimStart('/')}", UriKind.Absolute);
            RegisterTheme(themeName, new ResourceDictionary { Source = source });
        }

        /// <summary>
        /// Every resource registered under a theme is merged into that theme's one dictionary.
        /// </summary>
        public void RegisterTheme(string themeName, ResourceDictionary resource)
        {
            if (!_themes.TryGetValue(themeName, out var theme))
            {
                _themes[themeName] = theme = new ResourceDictionary();
            }
            theme.MergedDictionaries.Add(resource);
        }

        public void ApplyTheme(string themeName)
        {
            // An unregistered name throws KeyNotFoundException before the resources change.
            var theme = _themes[themeName];
            var merged = Application.Current.Resources.MergedDictionaries;
            if (_applied != null)
            {
                merged.Remove(_applied);
            }
            // Added last, so its keys take precedence over earlier merged dictionaries.
            merged.Add(theme);
            _applied = theme;
        }
    }
}
