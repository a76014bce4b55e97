using Mconsole.Commom.Resource.Lang;

namespace Mconsole.Commom
{
    /// <summary>Text of a language key in the current language.</summary>
    public static class LanValue
    {
        public static string GetValueByKey(string key)
        {
            return ResourceManager.GetSysResource(key);
        }
    }
}
