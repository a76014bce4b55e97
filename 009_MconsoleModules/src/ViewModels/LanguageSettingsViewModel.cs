/*
 * Exposes two radio-button flags, for Chinese and English, and a command that switches the app's
 * static language setting. The flags are read from CurrentLanguage.ResoureceKey at construction.
 * They are recomputed whenever CurrentLanguage raises CurLanguageChanged, so they follow language
 * changes made from anywhere.
 */
using Mconsole.Commom.Contants;
using Mconsole.Commom.Resource.Lang;
using Mconsole.Commom.Utils;
using Prism.Commands;
using Prism.Mvvm;

namespace Mconsole.Modules.ViewModels
{
    public class LanguageSettingsViewModel : BindableBase
    {
        /// <summary>
        /// 语言设置事件
        /// </summary>
        private DelegateCommand<string> _languageSettingCommand;
        public DelegateCommand<string> LanguageSettingCommand
        {
            get
            {
                // Created on first read and then cached. The lambda is async but awaits nothing,
                // so LanguageSetting runs synchronously when the command executes.
                return _languageSettingCommand ?? (_languageSettingCommand = new DelegateCommand<string>(async (lang) =>
                  {
                      LanguageSetting(lang);
                  }));
            }
        }
        /// <summary>
        /// 是否选中中文
        /// </summary>
        private bool _isCheckCN;
        public bool IsCheckCN
        {
            get { return _isCheckCN; }
            set { SetProperty(ref _isCheckCN, value); }
        }
        /// <summary>
        /// 是否选中英语
        /// </summary>
        private bool _isCheckUS;
        public bool IsCheckUS
        {
            get { return _isCheckUS; }
            set { SetProperty(ref _isCheckUS, value); }
        }
        public LanguageSettingsViewModel()
        {
            IsCheckCN = CurrentLanguage.ResoureceKey == LanguageType.CN;
            IsCheckUS = CurrentLanguage.ResoureceKey == LanguageType.US;
            CurrentLanguage.CurLanguageChanged += CSysMess_CurLanguageChanged;
        }

        private void CSysMess_CurLanguageChanged()
        {
            IsCheckCN = CurrentLanguage.ResoureceKey == LanguageType.CN;
            IsCheckUS = CurrentLanguage.ResoureceKey == LanguageType.US;
        }

        /// <summary>
        /// 设置语言
        /// </summary>
        private void LanguageSetting(string lang)
        {
            // Only a CN match selects Chinese. Any other string, including an unknown code,
            // selects US.
            CurrentLanguage.ResoureceKey = lang.EqualsIgnoreCase(LanguageType.CN) ? LanguageType.CN : LanguageType.US;
        }
    }
}
