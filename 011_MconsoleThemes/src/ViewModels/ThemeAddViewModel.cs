/*
 * Backs the dialog for adding a theme. It loads the stored themes once at construction. On OK it
 * lets the dialog close only when a name and a code are entered and neither is already taken, and
 * it passes Name, Code and Func back to the caller in the dialog parameters.
 */
using DevOperate;
using Mconsole.Commom.Config;
using Prism.Commands;
using Prism.Services.Dialogs;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Mconsole.Themes.ViewModels
{
    public class ThemeAddViewModel: WinViewModelBase
    {
        private string _name;
        public string Name
        {
            get { return _name; }
            set { SetProperty(ref _name, value); }
        }
        private string _code;
        public string Code
        {
            get { return _code; }
            set { SetProperty(ref _code, value); }
        }
        private string _tempCode,_tempName;
        public string Func
        {
            get; set;
        }
        public override void OnDialogOpened(IDialogParameters parameters)
        {

        }
        public override void OnDialogClosed()
        {

        }
        public override void OKClick(DialogParameters dp)
        {
            // An empty Name or Code just returns, so the dialog stays open and shows no message.
            if (string.IsNullOrEmpty(Name))
            {
                
                return;
            }
            if (string.IsNullOrEmpty(Code))
            {
                return;
            }
            // When the list is null the duplicate check is skipped.
            if(_data != null)
            {
                // A stored theme with the same code or name blocks the dialog from closing with OK.
                if (_data.Count(MatchesCodeOrName) > 0)
                {
                    return;
                }
            }
            
            dp.Add("Name", Name);
            dp.Add("Code", Code);
            dp.Add("Func", Func);
            base.OKClick(dp);
        }
        private List<Themes_DB> _data;
        public ThemeAddViewModel()
        {
            _tempCode = Code;
            _tempName = Name;
            _data = ConfigOperate.ThemeOperate().Themes_Select();
        }
        /// <summary>
        /// A match on either field is enough. For example, with a stored theme whose code is dark
        /// and whose name is Night, entering code dark with name Blue is rejected because of the
        /// code. The comparison is exact and case-sensitive.
        /// </summary>
        private bool MatchesCodeOrName(Themes_DB p)
        {
            return p.theme_code == Code || p.theme_name == Name;
        }
    }
}
