namespace Mconsole.Commom.Contants
{
    /// <summary>
    /// Language keys of the console (the form the stored IsoLanguage setting uses).
    /// </summary>
    public static class LanguageType
    {
        public const string CN = "cn-zh";
        public const string US = "en-us";
    }
}
