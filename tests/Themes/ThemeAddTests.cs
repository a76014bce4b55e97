using DevOperate;
using Mconsole.Commom.DAL;
using Mconsole.Themes.ViewModels;
using Prism.Services.Dialogs;
using Xunit;

namespace Mconsole.Tests.Themes
{
    /// <summary>
    /// H1: the add dialog refuses a name or code the theme store (ThemeDataBase.db in a fresh
    /// temporary folder) holds, and hands a new one back to its opener.
    /// </summary>
    [Collection("BaseDAL")]
    public class ThemeAddTests : TempDatabaseTest
    {
        [Fact]
        public void AddDialog_RefusesStoredNameOrCode_HandsBackANewOne()
        {
            BaseDAL.Insert(BaseDAL.ThemeDBName, "Themes_DB", new Themes_DB { theme_code = "T1", theme_name = "Blue" });
            var dialog = new ThemeAddViewModel();
            IDialogResult closed = null;
            dialog.RequestClose += r => closed = r;

            dialog.Name = "Blue";
            dialog.Code = "T2";
            dialog.OKClick(new DialogParameters());
            Assert.Null(closed);

            dialog.Name = "Green";
            dialog.OKClick(new DialogParameters());
            Assert.Equal(ButtonResult.OK, closed.Result);
            Assert.Equal("Green", closed.Parameters.GetValue<string>("Name"));
            Assert.Equal("T2", closed.Parameters.GetValue<string>("Code"));
        }
    }
}
