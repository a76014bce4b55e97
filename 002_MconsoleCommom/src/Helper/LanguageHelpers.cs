/*
 * Stores two boolean user settings from "name|value" messages, looks up localised text by key, and
 * loads language resource dictionaries into the application's merged resources.
 */
using AppHelper;
using System;
using System.Collections.Generic;
using System.Windows;
namespace Mconsole.Commom.Helper
{
    public class LanguageHelpers
    {
        public static void LanguageSwitchings(string data)
        {
            // Only null input is skipped. Any other string must contain a '|', or reading a[1]
            // throws IndexOutOfRangeException.
            if (data != null)
            {
                string name, value;
                // For example, "CombSys|1" sets CombSys to true and saves it. "CombSys|2" or an
                // unknown name changes nothing. Text after a second '|' is ignored.
                string[] a = data.Split('|');
                name = a[0];
                value = a[1];
                switch (name)
                {
                    case "CombSys":
                        switch (value)
                        {
                            case "0":
                                // Each change is saved right away, so it persists even if the
                                // application exits before any later save.
                                Properties.Settings.Default.CombSys = false;
                                Properties.Settings.Default.Save();
                                break;
                            case "1":
                                Properties.Settings.Default.CombSys = true;
                                Properties.Settings.Default.Save();
                                break;
                            default:
                                break;
                        }
                        break;
                    case "systemSet":
                        switch (value)
                        {
                            case "0":
                                Properties.Settings.Default.systemSet = false;
                                Properties.Settings.Default.Save();
                                break;
                            case "1":
                                Properties.Settings.Default.systemSet = true;
                                Properties.Settings.Default.Save();
                                break;
                            default:
                                break;
                        }
                        break;
                    default:
                        break;
                }
            }
        }
        /// <summary>
        /// 获取语言的方法
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string GetLangText(string key)
        {
            return AppHelper.LanguageHelper.GetText(key);
        }
        public static string GetLangText(string key, string Info)
        {
            return AppHelper.LanguageHelper.GetText(key, Info);
        }
        /// <summary>
        /// 修改实现修改语言系统的值改变
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="Data"></param>
        public static void ChangeLanguage<T>(T Data)
        {
            // The language comes from the saved LanguageInfo setting. Each call adds one more
            // dictionary to MergedDictionaries without removing the earlier ones, and in WPF the
            // later merged dictionary wins on key lookup.
            var info = Properties.Settings.Default.LanguageInfo;
            var o = LanguageHelper.GetResourceDictionary(info);
            Application.Current.Model().Resources.MergedDictionaries.Add(o);
        }
        /// <summary>
        /// 修改实现修改语言系统的值改变
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="Data"></param>
        public static void ChangeLanguageList<T>(IList<T> Data)
        {

        }
        /// <summary>
        /// Same as ChangeLanguage, but for the language named by the caller. It also returns the
        /// dictionary it added.
        /// </summary>
        public static ResourceDictionary GetLanguageData(string languagetype)
        {
            ResourceDictionary rd = LanguageHelper.GetResourceDictionary(languagetype);
            Application.Current.Model().Resources.MergedDictionaries.Add(rd);
            return rd;
        }
        /// <summary>
        /// 修改当前语言
        /// </summary>
        /// <param name="Name"></param>
        public static void ChangeLanguage(string Name)
        {
        }
    }
}
