using System;
using System.IO;
using System.Linq;
using DevOperate;
using Mconsole.Common;
using SQLite;
using Xunit;

namespace Mconsole.Tests.Start
{
    /// <summary>The start path: system.db, its backup, and the menu built from the device definitions.</summary>
    public class StartTests : IDisposable
    {
        private readonly string _data = Path.Combine(Path.GetTempPath(), "mconsole-start-" + Guid.NewGuid().ToString("N"));
        private static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory;
        // DataControl names the folders with Windows separators; on this machine they are one folder name each.
        private static readonly string EthernetFolder = Path.Combine(Bin, @"Device\Ethernet\");
        private static readonly string Rs485Folder = Path.Combine(Bin, @"Device\Rs485\");

        public StartTests()
        {
            Directory.CreateDirectory(_data);
            Dbase.DataPath = _data;
        }

        public void Dispose()
        {
            Dbase.DataPath = Bin;
            foreach (var folder in new[] { EthernetFolder, Rs485Folder }) if (Directory.Exists(folder)) Directory.Delete(folder, true);
            Directory.Delete(_data, true);
        }

        [Fact]
        public void DBInitiCreatesTablesAndBacksUpAnExistingDatabase()
        {
            SystemManage.DBIniti();
            using (var db = new SQLiteConnection(Path.Combine(_data, "system.db")))
            {
                var tables = db.QueryScalars<string>("SELECT name FROM sqlite_master WHERE type = 'table'");
                Assert.Contains("ModIndexModel", tables);
                Assert.Contains("ParamModel", tables);
            }
            Assert.False(Directory.Exists(Path.Combine(_data, "Backup")));

            SystemManage.DBIniti();
            Assert.Single(Directory.GetFiles(Path.Combine(_data, "Backup"), "system_*.db"));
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
            Dbase.DataPath = Bin;
            Dbase.ChkDB("system.db");

            DataControl.GetAllData();

            Assert.True(DataControl.MenuMaked);
            var language = Assert.Single(DataControl.MenuList, m => m.Header == "en");
            Assert.Equal(new[] { "AMP", "DSP" }, language.Menulist.Select(d => d.Name).OrderBy(n => n));
            Assert.Equal("more", DataControl.MenuList.Last().Header);
            using var db = new SQLiteConnection(Path.Combine(Bin, "system.db"));
            var rows = db.Query<ModIndexModel>("SELECT * FROM ModIndexModel WHERE Key = ?", "DSPZWDSP#DSP_Module.json");
            Assert.Equal(183, rows.Count);
        }
    }
}
