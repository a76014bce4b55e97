namespace Mconsole.Commom
{
    /// <summary>Text of a language key in the current language.</summary>
    public static class LanguageUtils
    {
        public static string get(string key)
        {
            return LanValue.GetValueByKey(key);
        }
    }
}
