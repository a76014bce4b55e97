using System.Windows;

namespace Mconsole.Themes.Interface
{
    /// <summary>
    /// A theme is registered under a name first, from a resource path in another assembly or from a
    /// ready ResourceDictionary, and ApplyTheme later looks it up by that same name.
    /// </summary>
    public interface ITheme
    {
        /// <summary>
        /// 注册主题
        /// </summary>
        /// <param name="themeName">主题名称</param>
        /// <param name="assemblyName">资源程序集名称</param>
        /// <param name="resourcePath">资源路径</param>
        void RegisterTheme(string themeName, string assemblyName, string resourcePath);

        /// <summary>
        /// 注册主题
        /// </summary>
        /// <param name="themeName">主题名称</param>
        /// <param name="resource">要应用的资源</param>
        void RegisterTheme(string themeName, ResourceDictionary resource);

        /// <summary>
        /// 应用注册的主题
        /// </summary>
        /// <param name="themeName">主题名称</param>
        void ApplyTheme(string themeName);
    }
}
