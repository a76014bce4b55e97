using System;
using System.IO;
using System.Linq;
using Mconsole.Commom.DAL;
using Mconsole.Commom.Models.Database;
using Xunit;

namespace Mconsole.Tests.Commom
{
    /// <summary>
    /// The DALs of Mconsole.Commom on database files in a fresh temporary folder per test.
    /// </summary>
    [Collection("BaseDAL")]
    public class DALTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), $"dal_{Guid.NewGuid():N}");

        public DALTests()
        {
            Directory.CreateDirectory(_folder);
            BaseDAL.DataPath = _folder;
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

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
    }
}
