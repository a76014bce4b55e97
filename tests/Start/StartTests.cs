using System;
using System.IO;
using System.Linq;
using DevOperate;
using Mconsole.Commom.Contants;
using Mconsole.Commom.DAL;
using Mconsole.Commom.Resource.Lang;
using Mconsole.Common;
using Mconsole.Modules.ViewModels;
using Prism.Ioc;
using SQLite;
using Xunit;

namespace Mconsole.Tests.Start
{
    /// <summary>
    /// The start path, with the program's data files in a folder of the test's own: the settings,
    /// language and theme, system.db with its backup, and the menu built from the device definitions.
    /// </summary>
    public class StartTests : TempDatabaseTest
    {
        private static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory;
        // DataControl reads the definitions beside the program, in folders named with Windows
        // separators; on this machine they are one folder name each.
        private static readonly string EthernetFolder = Path.Combine(Bin, @"Device\Ethernet\");
        private static readonly string Rs485Folder = Path.Combine(Bin, @"Device\Rs485\");

        public StartTests()
        {
            // The program's device files, as they sit beside it.
            Dbase.DataPath = _folder;
            foreach (string file in Directory.GetFiles(Path.Combine(Bin, "Device"), "*", SearchOption.AllDirectories))
            {
                string copy = Path.Combine(_folder, Path.GetRelativePath(Bin, file));
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                File.Copy(file, copy);
            }
        }

        public override void Dispose()
        {
            Dbase.DataPath = Bin;
            CurrentLanguage.ResoureceKey = LanguageType.US;
            foreach (var folder in new[] { EthernetFolder, Rs485Folder }) if (Directory.Exists(folder)) Directory.Delete(folder, true);
            base.Dispose();
        }

        [Fact]
        public void TheStartLoadsTheStoredLanguageAndThemeAndTheLanguageDialogSwitchesIt()
        {
            // What App.CreateShell runs before it builds the shell, without WPF: no theme service.
            ContainerLocator.SetContainerExtension(() => null);
            File.WriteAllText(Path.Combine(_folder, "AppKeyValue.json"), "{\"LanguageSetting\":{\"IsoLanguage\":\"cn-zh\"}}");
            BaseDAL.Insert(BaseDAL.ThemeDBName, "Themes_DB", new Themes_DB { theme_code = "dark", theme_name = "Dark", enable = 1 });
            BaseDAL.Insert(BaseDAL.ThemeDBName, "ThemeParameter", new ThemeParameter_DB { theme_code = "dark", module_code = "m", key = "Bg", val = "#000", resource_type = "Color" });

            SystemManage.InitiSystem();

            // The App merges Language/cn-zh.xaml for this key.
            Assert.Equal("cn-zh", CurrentLanguage.ResoureceKey);
            Assert.Equal("dark", SettingControl.Themes.ThemeSelectedItem.theme_code);
            Assert.Equal("Bg", SettingControl.Themes.SelectItem.key);

            var dialog = new LanguageSettingsViewModel();
            Assert.True(dialog.IsCheckCN);
            dialog.LanguageSettingCommand.Execute("en-us");
            Assert.Equal("en-us", CurrentLanguage.ResoureceKey);
            Assert.True(dialog.IsCheckUS);
            // What the App does on the switch besides merging the other dictionary.
            SystemManage.LanguageSave();
            Assert.Equal("en-us", Dbase.Get_DefaultParam().LanguageSetting.IsoLanguage);
        }

        [Fact]
        public void DBInitiCreatesTablesAndBacksUpAnExistingDatabase()
        {
            SystemManage.DBIniti();
            using (var db = new SQLiteConnection(Path.Combine(_folder, "system.db")))
            {
                var tables = db.QueryScalars<string>("SELECT name FROM sqlite_master WHERE type = 'table'");
                Assert.Contains("ModIndexModel", tables);
                Assert.Contains("ParamModel", tables);
            }
            Assert.False(Directory.Exists(Path.Combine(_folder, "Backup")));

            SystemManage.DBIniti();
            Assert.Single(Directory.GetFiles(Path.Combine(_folder, "Backup"), "system_*.db"));
        }

        [Fact]
        public void GetAllDataBuildsTheMenuAndStoresModules()
        {
            // Without definitions the menu is left as it was.
            DataControl.MenuList.Clear();
            DataControl.GetAllData();
            Assert.False(DataControl.MenuMaked);
            Assert.Empty(DataControl.MenuList);

            Directory.CreateDirectory(EthernetFolder);
            Directory.CreateDirectory(Rs485Folder);
            File.Copy(Path.Combine(Bin, "Device", "Ethernet", "DSP.json"), Path.Combine(EthernetFolder, "DSP.json"));
            File.Copy(Path.Combine(Bin, "Device", "Rs485", "AMP.json"), Path.Combine(Rs485Folder, "AMP.json"));
            Dbase.ChkDB("system.db");

            DataControl.GetAllData();

            Assert.True(DataControl.MenuMaked);
            var language = Assert.Single(DataControl.MenuList, m => m.Header == "en");
            Assert.Equal(new[] { "AMP", "DSP" }, language.Menulist.Select(d => d.Name).OrderBy(n => n));
            Assert.Equal("more", DataControl.MenuList.Last().Header);
            using var db = new SQLiteConnection(Path.Combine(_folder, "system.db"));
            var rows = db.Query<ModIndexModel>("SELECT * FROM ModIndexModel WHERE Key = ?", "DSPZWDSP#DSP_Module.json");
            Assert.Equal(Newtonsoft.Json.JsonConvert.DeserializeObject<ModIndexModel[]>(File.ReadAllText(Path.Combine(Bin, "Device", "Ethernet", "DSP_Module.json"))).Length, rows.Count);
        }
    }
}
