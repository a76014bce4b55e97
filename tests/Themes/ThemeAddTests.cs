using System;
using System.Linq;
using DevOperate;
using Mconsole.Commom.Config;
using Mconsole.Commom.DAL;
using Mconsole.Themes.ViewModels;
using Prism.Services.Dialogs;
using Xunit;

namespace Mconsole.Tests.Themes
{
    /// <summary>
    /// H1: a theme added through the add dialog and kept in the theme store (ThemeDataBase.db in
    /// a fresh temporary folder).
    /// </summary>
    [Collection("BaseDAL")]
    public class ThemeAddTests : TempDatabaseTest
    {
        [Fact]
        public void AddDialog_RefusesStoredNameOrCode_NewThemeIsStored()
        {
            new ThemesDAL().Insert(new Themes_DB { theme_code = "T1", theme_name = "Blue" });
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

            new ThemesDAL().Insert(new Themes_DB { theme_code = closed.Parameters.GetValue<string>("Code"), theme_name = closed.Parameters.GetValue<string>("Name") });
            Assert.Equal(new[] { "Blue", "Green" }, ConfigOperate.ThemeOperate().Themes_Select().Select(t => t.theme_name).OrderBy(n => n));
        }
    }
}
