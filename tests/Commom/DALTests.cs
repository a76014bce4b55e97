using System;
using System.IO;
using System.Linq;
using DevOperate;
using Mconsole.Commom.Config;
using Mconsole.Commom.DAL;
using Mconsole.Commom.Models.Database;
using Xunit;

namespace Mconsole.Tests.Commom
{
    /// <summary>
    /// The DALs of Mconsole.Commom on database files in a fresh temporary folder per test.
    /// </summary>
    [Collection("BaseDAL")]
    public class DALTests : TempDatabaseTest
    {
        [Fact]
        public void GpioRows_InsertFilterUpdateDelete()
        {
            BaseDAL.Insert(BaseDAL.DataDBName, "GPIOParamModel", new GPIOParamModel { proid = 7, index = 2, Param = "b" });
            BaseDAL.Insert(BaseDAL.DataDBName, "GPIOParamModel", new GPIOParamModel { proid = 7, index = 1, Param = "a" });
            BaseDAL.Insert(BaseDAL.DataDBName, "GPIOParamModel", new GPIOParamModel { proid = 8, index = 0, Param = "c" });
            var dal = new GPIOParamDAL();

            Assert.Equal(new[] { "a", "b" }, dal.GetData(7).Select(p => p.Param));
            Assert.True(BaseDAL.Execute(BaseDAL.DataDBName, "UPDATE GPIOParamModel SET Param = ? WHERE proid = ? AND \"index\" = ?", "a'; DROP TABLE x; --", 7, 1));
            Assert.Equal("a'; DROP TABLE x; --", dal.GetData(7)[0].Param);
            Assert.True(BaseDAL.Execute(BaseDAL.DataDBName, "DELETE FROM GPIOParamModel WHERE proid = ?", 7));
            Assert.False(BaseDAL.Execute(BaseDAL.DataDBName, "DELETE FROM GPIOParamModel WHERE proid = ?", 7));
            Assert.Equal("c", Assert.Single(dal.GetData()).Param);
        }

        [Fact]
        public void Menus_TreeByParentAndIndex_DeletedLeftOut()
        {
            void Add(string id, string parent, string index, int deleted = 0) =>
                BaseDAL.Insert(BaseDAL.DataDBName, "SysMenuManage", new SysMenuManage { id = id, parent_id = parent, index = index, menu_name = id, isdelete = deleted });
            Add("home", null, "1");
            Add("tools", "0", "2");
            Add("b", "home", "10");
            Add("a", "home", "9");
            Add("old", "home", "1", deleted: 1);
            var dal = new SysMenuManageDAL();

            var tree = dal.GetData();
            Assert.Equal(new[] { "home", "tools" }, tree.Select(m => m.id));
            Assert.Equal(new[] { "a", "b" }, tree[0].SubMenus.Select(m => m.id));
            Assert.Empty(tree[1].SubMenus);
            Assert.Equal(5, BaseDAL.GetDataALL<SysMenuManage>(BaseDAL.DataDBName, "SysMenuManage").Count);
        }

        [Fact]
        public void Themes_InsertFilterUpdateDelete_WithTheirParameters()
        {
            var themes = new ThemesDAL();
            var parameters = new ThemeParameterDAL();
            Assert.True(themes.Insert(new Themes_DB { theme_code = "dark", theme_name = "Dark", index = 2 }));
            Assert.True(themes.Insert(new Themes_DB { theme_code = "light", theme_name = "Light", index = 1 }));
            parameters.Insert(new ThemeParameter_DB { theme_code = "dark", module_code = "m", key = "Bg", val = "#000" });
            parameters.Insert(new ThemeParameter_DB { theme_code = "light", module_code = "m", key = "Bg", val = "#FFF" });

            Assert.Equal(new[] { "light", "dark" }, ConfigOperate.ThemeOperate().Themes_Select().Select(t => t.theme_code));
            Assert.True(themes.Updata(new Themes_DB { theme_code = "dark", theme_name = "Night", enable = 1, index = 2 }));
            Assert.Equal("Night", Assert.Single(themes.GetData("dark")).theme_name);
            Assert.True(parameters.Updata(new ThemeParameter_DB { theme_code = "dark", module_code = "m", key = "Bg", val = "#111" }));
            Assert.Equal("#111", Assert.Single(parameters.GetData("dark")).val);
            Assert.True(themes.Delete("dark"));
            Assert.True(parameters.Delete("dark"));
            Assert.Equal("light", Assert.Single(themes.GetData()).theme_code);
            Assert.Equal("#FFF", Assert.Single(parameters.GetData()).val);
            Assert.False(themes.Updata(new Themes_DB { theme_code = "dark" }));
        }

        [Fact]
        public void SystemConfigAndDeviceList_UpdateByTheirKeys()
        {
            var config = new SystemConfigDAL();
            config.Insert(new SystemConfig_DB { config_key = "SoftwareCustomerId", config_value = "1" });
            config.Insert(new SystemConfig_DB { config_key = "DeviceCustomerId", config_value = "2" });
            Assert.True(config.Updata(new SystemConfig_DB { config_key = "DeviceCustomerId", config_value = "9" }));
            Assert.Equal("9", Assert.Single(config.GetData("DeviceCustomerId")).config_value);
            Assert.True(config.Delete("SoftwareCustomerId"));
            Assert.Single(config.GetData());

            var devices = new DeviceListDAL();
            devices.Insert(new DeviceModel { proId = 3, devname = "A" });
            devices.Insert(new DeviceModel { proId = 4, devname = "B" });
            Assert.True(devices.Updata(new DeviceModel { proId = 4, devname = "B2", VirtualEnable = 1 }));
            Assert.Equal(1, Assert.Single(devices.GetData(4u)).VirtualEnable);
            Assert.True(devices.Delete(new DeviceModel { proId = 3 }));
            Assert.Equal("B2", Assert.Single(devices.GetData()).devname);
        }

        [Fact]
        public void DeviceFileRows_WrittenBySqliteNet_ReadByKey()
        {
            using (var db = new SQLite.SQLiteConnection(Path.Combine(_folder, BaseDAL.SystemDBName)))
            {
                db.CreateTable<ModIndexModel>();
                db.Insert(new ModIndexModel { Key = "A", mdindex = 2, module = "GAIN" });
                db.Insert(new ModIndexModel { Key = "A", mdindex = 1, module = "PEQ" });
                db.Insert(new ModIndexModel { Key = "B", mdindex = 0, module = "DELAY" });
            }
            Assert.Equal(new[] { "PEQ", "GAIN" }, new ModIndexDAL().GetData("A").Select(m => m.module));
        }

        [Fact]
        public void ChannelFunctions_OnlyShownRowsOfTheProduct()
        {
            void Add(string identity, bool display, int index, string module) =>
                BaseDAL.Insert("DeviceListDataBase.db", "ChannelFunction", new ChannelFunction { Identity = identity, IsDisplay = display, index = index, module = module });
            Add("5", true, 2, "GAIN");
            Add("5", true, 1, "PEQ");
            Add("5", false, 0, "HIDDEN");
            Add(null, true, 0, "NONE");
            Add("6", true, 0, "OTHER");

            Assert.Equal(new[] { "PEQ", "GAIN" }, new ChannelFunctionDAL().GetData(5).Select(f => f.module));
        }
    }
}
