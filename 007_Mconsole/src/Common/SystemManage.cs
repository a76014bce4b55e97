using System.Globalization;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Media;
using DevOperate;
using Mconsole.Commom.Helper;
using Mconsole.Commom.Models;
using System.Collections.Generic;
using Mconsole.Commom.DAL;
using Mconsole.Commom.Resource.Lang;
using Mconsole.Themes.Interface;
using Prism.Ioc;

namespace Mconsole.Common
{
    public class SystemManage
    {
        /// <summary>
        /// Settings, language and theme load before the database.
        /// </summary>
        public static void InitiSystem()
        {
            SysResouceIniti();
            DBIniti();
            Dbase.ChkFunctionTable();
        }

        public static void SysResouceIniti()
        {
            // LanguageIniti reads DefauleParam, so this must run first.
            LoadAppConfig();
            LanguageIniti();
            ThemeIniti();
        }

        public static void DBIniti()
        {
            string dbName = "system.db";
            // An existing database is backed up before it is checked or changed.
            if (Dbase.DBExist(dbName))
            {
                Dbase.DataBasebBackup(dbName, "");
            }
            Dbase.ChkDB(dbName);

            DataControl.GetAllData();//获取设备和模块相关配置文件数据

            // Checked again after device data is loaded, so the default tables are created at the
            // end of startup.
            Dbase.ChkDB(dbName);//检查并生成默认的数据库表
        }

        public static void LoadAppConfig()
        {
            SettingControl.DefauleParam = Dbase.Get_DefaultParam();
            Calvonia.Modules.ViewModels.FirmwareUpgradeViewModel.DefaultIP = SettingControl.DefauleParam.DefaultIP;
        }

        /// <summary>
        /// 系统装载时，包含了语言初始化
        /// </summary>
        public static void LanguageIniti()
        {
            LanguageFileCheck();
            SettingControl.Themes.LanguageSelectedItem = SettingControl.DefauleParam.LanguageSetting.IsoLanguage;
            // The screens show the texts of this language (the App merges its dictionary).
            CurrentLanguage.ResoureceKey = SettingControl.Themes.LanguageSelectedItem;
        }

        /// <summary>
        /// Keeps the language chosen in the language dialog as the setting the next start reads.
        /// </summary>
        public static void LanguageSave()
        {
            SettingControl.DefauleParam.LanguageSetting.IsoLanguage = SettingControl.Themes.LanguageSelectedItem = CurrentLanguage.ResoureceKey;
            Dbase.Set_DefaultParam(SettingControl.DefauleParam);
        }
        /// <summary>
        /// 语言文件完整性检测
        /// </summary>
        public static void LanguageFileCheck()
        {
            // Only the languages the program ships are kept: cn-zh stays, any other becomes en-us.
            LanguageSetting language = SettingControl.DefauleParam.LanguageSetting;
            language.IsoLanguage = AppCfgHelper.LanguageConver(language.IsoLanguage);
        }

        /// <summary>
        /// 我的设备控制界面布局样式装载
        /// </summary>
        public static void ThemeIniti()
        {
            //加载自定义资源文件，例如自定义Style
            CustomerResouceLoad();

            Themes_DB theme = Dbase.GetTheme();
            ThemeParameter_DB par = Dbase.GetThemeParamlist();
            SettingControl.Themes.ThemeSelectedItem = theme;
            SettingControl.Themes.SelectItem = par;
            ApplyTheme(theme);
        }

        /// <summary>
        /// Applies the stored theme, which CustomerResouceLoad registered under its code.
        /// </summary>
        private static void ApplyTheme(Themes_DB theme)
        {
            if (theme == null || ContainerLocator.Container == null)
            {
                return;
            }
            ContainerLocator.Container.Resolve<ITheme>().ApplyTheme(theme.theme_code);
        }

        /// <summary>
        /// 加载主程序要用到自定义资源文件，init相关
        /// </summary>
        public static void CustomerResouceLoad()
        {
            // The stored theme's parameter rows, all of them, make its resources under its code.
            Themes_DB theme = Dbase.GetTheme();
            if (theme == null || ContainerLocator.Container == null)
            {
                return;
            }
            RegisterTheme(ContainerLocator.Container.Resolve<ITheme>(), theme.theme_code, new ThemeParameterDAL().GetData(theme.theme_code));
        }

        /// <summary>
        /// One dictionary of a theme's rows: each row's key holds its value, read as the row's type
        /// (the types a theme item has: Color, CornerRadius, double, integer, char, else text).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void RegisterTheme(ITheme themeService, string themeCode, List<ThemeParameter_DB> rows)
        {
            ResourceDictionary resources = new ResourceDictionary();
            foreach (ThemeParameter_DB par in rows)
            {
                resources[par.key] = par.resource_type switch
                {
                    "Color" => ColorConverter.ConvertFromString(par.val),
                    "CornerRadius" => new CornerRadiusConverter().ConvertFromInvariantString(par.val),
                    "double" => double.Parse(par.val, CultureInfo.InvariantCulture),
                    "integer" => int.Parse(par.val, CultureInfo.InvariantCulture),
                    "char" => par.val[0],
                    _ => par.val,
                };
            }
            themeService.RegisterTheme(themeCode, resources);
        }

        public static void ThemeFileCheck()
        {
        }
    }
}
