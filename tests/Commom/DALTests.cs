/*
 * Each test writes rows into a database file in the folder that TempDatabaseTest gives it as
 * _folder, then reads them back through one DAL to check which rows it keeps and in what order.
 * Rows go in either through BaseDAL.Insert or directly through sqlite-net. The tests share the
 * xUnit collection "BaseDAL", so xUnit runs them one at a time with the other tests in that
 * collection, because BaseDAL is used through static members.
 */
using System;
using System.IO;
using System.Linq;
using DevOperate;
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
        public void GpioRows_FilteredByProductInIndexOrder()
        {
            // The rows go in out of index order, and one belongs to another product, so the DAL
            // has to both filter by proid and sort by index.
            BaseDAL.Insert(BaseDAL.DataDBName, "GPIOParamModel", new GPIOParamModel { proid = 7, index = 2, Param = "b" });
            BaseDAL.Insert(BaseDAL.DataDBName, "GPIOParamModel", new GPIOParamModel { proid = 7, index = 1, Param = "a" });
            BaseDAL.Insert(BaseDAL.DataDBName, "GPIOParamModel", new GPIOParamModel { proid = 8, index = 0, Param = "c" });
            var dal = new GPIOParamDAL();

            // For product 7 the result is index 1 ("a") and then index 2 ("b"). Product 8's "c" is
            // left out.
            Assert.Equal(new[] { "a", "b" }, dal.GetData(7).Select(p => p.Param));
        }

        [Fact]
        public void DeviceFileRows_WrittenBySqliteNet_ReadInModuleOrder()
        {
            // The rows are written with sqlite-net's own CreateTable and Insert into the system
            // database file, so ModIndexDAL is shown to read a table laid out by sqlite-net.
            using (var db = new SQLite.SQLiteConnection(Path.Combine(_folder, BaseDAL.SystemDBName)))
            {
                db.CreateTable<ModIndexModel>();
                db.Insert(new ModIndexModel { Key = "A", mdindex = 2, module = "GAIN" });
                db.Insert(new ModIndexModel { Key = "A", mdindex = 1, module = "PEQ" });
                db.Insert(new ModIndexModel { Key = "B", mdindex = 0, module = "DELAY" });
            }
            // The result is sorted by mdindex across both keys: DELAY (0), PEQ (1), GAIN (2). It
            // is not grouped by Key.
            Assert.Equal(new[] { "DELAY", "PEQ", "GAIN" }, new ModIndexDAL().GetData().Select(m => m.module));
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

            // Product 5 is asked for by number although Identity is stored as a string. HIDDEN
            // (IsDisplay false), NONE (null Identity) and OTHER (Identity "6") are dropped. PEQ
            // (index 1) comes before GAIN (index 2).
            Assert.Equal(new[] { "PEQ", "GAIN" }, new ChannelFunctionDAL().GetData(5).Select(f => f.module));
        }
    }
}
