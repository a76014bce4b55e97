using Mconsole.Commom.Contants;
using System;

namespace Mconsole.Commom.Resource.Lang
{
    /// <summary>
    /// The language the console shows; listeners hear when it changes.
    /// </summary>
    public static class CurrentLanguage
    {
        private static string _resoureceKey = LanguageType.US;

        public static event Action CurLanguageChanged;

        public static string ResoureceKey
        {
            get { return _resoureceKey; }
            set
            {
                if (_resoureceKey == value) return;
                _resoureceKey = value;
                CurLanguageChanged?.Invoke();
            }
        }
    }
}
