using System;

namespace Mconsole.Commom.Resource.Lang
{
    /// <summary>
    /// Text of a resource key in a language. The program hands in the lookup over its resource
    /// dictionaries; a key with no text reads as itself.
    /// </summary>
    public static class ResourceManager
    {
        /// <summary>key, language, resource set → text (null when the key has none).</summary>
        public static Func<string, string, string, string> Lookup { get; set; }

        public static string GetSysResource(string key, string language = null, string resourceName = null)
        {
            return Lookup?.Invoke(key, language ?? CurrentLanguage.ResoureceKey, resourceName) ?? key;
        }
    }
}
