using System;
using DevOperate;
using Prism.Mvvm;

namespace Mconsole.Common
{
    /// <summary>
    /// The program's settings while it runs: the stored default parameters and the selected
    /// language and theme. <see cref="richTextBox_LoadAllData"/> reports start-up progress.
    /// </summary>
    public class SettingControl
    {
        private static AppKeyValue _defauleParam = new AppKeyValue();

        /// <summary>Setting it stores the parameters, so a changed window size is remembered.</summary>
        public static AppKeyValue DefauleParam
        {
            get => _defauleParam;
            set
            {
                _defauleParam = value;
                Dbase.Set_DefaultParam(value);
            }
        }

        public static ThemeSetting Themes { get; } = new ThemeSetting();

        public Action<string> richTextBox_LoadAllData;
    }

    public class ThemeSetting : BindableBase
    {
        private string _languageSelectedItem;
        private Themes_DB _themeSelectedItem;
        private ThemeParameter_DB _selectItem;

        public string LanguageSelectedItem { get => _languageSelectedItem; set => SetProperty(ref _languageSelectedItem, value); }
        public Themes_DB ThemeSelectedItem { get => _themeSelectedItem; set => SetProperty(ref _themeSelectedItem, value); }
        public ThemeParameter_DB SelectItem { get => _selectItem; set => SetProperty(ref _selectItem, value); }
    }

    /// <summary>The default parameters stored in system.db.</summary>
    public class AppKeyValue
    {
        public LanguageSetting LanguageSetting { get; set; } = new LanguageSetting();
        public CustomasSetting CustomasSetting { get; set; } = new CustomasSetting();
        /// <summary>The address a device answers on after a firmware upgrade resets it (its factory address).</summary>
        public string DefaultIP { get; set; } = "192.168.1.10";
    }

    public class LanguageSetting
    {
        public string IsoLanguage { get; set; } = "en-us";
    }

    public class CustomasSetting
    {
        public double CustomHeigth { get; set; } = 800;
        public double CustomWidth { get; set; } = 1280;
    }

    public static class SysGlobal
    {
        public static System.Globalization.CultureInfo CultureType { get; set; } = System.Globalization.CultureInfo.CurrentUICulture;
    }
}
