using System.Windows;
using DevOperate;
using Mconsole.Commom.Helper;
using Mconsole.Commom.Models;
using System.Collections.Generic;
using Mconsole.Commom.DAL;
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
            ApplyTheme(theme, par);
        }

        /// <summary>
        /// Applies the stored theme, whose resource CustomerResouceLoad registered under its code.
        /// </summary>
        private static void ApplyTheme(Themes_DB theme, ThemeParameter_DB par)
        {
            if (theme == null || par == null || string.IsNullOrEmpty(par.val) || ContainerLocator.Container == null)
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
            // Each stored theme's resource dictionary is handed to the theme service by its code.
            if (ContainerLocator.Container == null)
            {
                return;
            }
            ITheme themeService = ContainerLocator.Container.Resolve<ITheme>();
            foreach (ThemeParameter_DB par in new ThemeParameterDAL().GetData() ?? new List<ThemeParameter_DB>())
            {
                if (!string.IsNullOrEmpty(par.val))
                {
                    themeService.RegisterTheme(par.theme_code, par.names_pace, par.val);
                }
            }
        }

        public static void ThemeFileCheck()
        {
        }
    }
}
