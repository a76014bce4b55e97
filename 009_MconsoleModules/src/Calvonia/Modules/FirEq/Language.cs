using Mconsole.Services;

namespace Calvonia.Modules.ViewModels
{
    /// <summary>
    /// Text of a language resource key.
    /// </summary>
    internal static class Language
    {
        public static string Get(string key) => LanguageResources.Lookup?.Invoke(key) ?? key;
    }
}
