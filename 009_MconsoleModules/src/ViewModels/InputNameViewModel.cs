/*
 * Drives a one-field naming dialog whose checks depend on the "Type" parameter: user, rename,
 * role, renameBackup, deviceId or factoryRestor. OnDialogOpened must run first, because it stores
 * Type, the previous name and the list of names already in use, and sets the title. Each
 * assignment to Name truncates the text to a UTF-8 byte limit, re-validates it for that Type, and
 * sets OKBtnEnable and ErrMessage, so the OK button follows the latest edit. OKClick publishes the
 * final name through PopRequestEvent and closes the dialog.
 */
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Mconsole.Commom.Contants;
using Mconsole.Commom.EventAggregators;
using Mconsole.Commom.Resource.Lang;
using Mconsole.Commom.Utils;
using Mconsole.Modules.Models.Win;
using Mconsole.RBAC.entitys;
using Prism.Events;
using Prism.Mvvm;
using Prism.Services.Dialogs;
using ResourceManager = Mconsole.Commom.Resource.Lang.ResourceManager;

namespace Mconsole.Modules.ViewModels
{
    public class InputNameViewModel : WinViewModelBase
    {
        private readonly IEventAggregator _eventAggregator;

        public InputNameViewModel(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
        }

        private string _errMessage;
        /// <summary>Why the typed name can't be taken ("" when it can).</summary>
        public string ErrMessage
        {
            get { return _errMessage; }
            set { SetProperty(ref _errMessage, value); }
        }

        string _name;
        public string Name
        {
            set
            {

                // Text containing a NUL character is dropped entirely: the field keeps its old
                // value, and no notification or validation runs.
                if (value.Contains("\0"))
                    return;
                // Assigning the current text again skips truncation and validation.
                if (_name == value) return;
                _name = value;
                // The byte limit is 16 for every Type except renameBackup, which allows 32. For
                // example, six 3-byte UTF-8 characters (18 bytes) are cut to five.
                if (!Type.EqualsIgnoreCase("renameBackup"))
                    _name = TruncateToMaxBytes(_name, 16, System.Text.Encoding.UTF8);
                else
                    _name = TruncateToMaxBytes(_name, 32, System.Text.Encoding.UTF8);
                // Raised after truncation, so a bound text box receives the cut text when the
                // input was too long.
                RaisePropertyChanged("Name");
                // Type must already be set by OnDialogOpened, because it is lower-cased here.
                // Types with no case below ("" and factoryrestor) get truncation only and leave
                // OKBtnEnable and ErrMessage as they were.
                switch (Type.ToLower())
                {
                    case "user":
                        {
                            // The validator is built on the first edit and reused. It accepts the
                            // name when it equals _OldName, so the unchanged name never clashes;
                            // otherwise it rejects the name if it exactly equals any entry of
                            // Names, compared case-sensitively.
                            if (_validateNameFunc == null)
                            {
                                _validateNameFunc = p =>
                                {
                                    if (_OldName == Name)
                                        return true;
                                    foreach (var i in Names)
                                    {
                                        if (p == i)
                                        {
                                            return false;
                                        }
                                    }

                                    return true;
                                };
                            }

                            // The pattern matches any character that isn't an ASCII letter, digit
                            // or underscore, so a space, a hyphen or any non-ASCII letter fails
                            // here first.
                            string regexMatchStr = @"[^a-zA-Z0-9_]";
                            //正则判断输入为大小写字母，数字 下划线  汉字除外
                            var _cregex = new Regex(regexMatchStr);
                            if (_cregex.Match(Name).Success)
                            {
                                OKBtnEnable = false;
                                ErrMessage = $"{ResourceManager.GetSysResource("输入非法字符", CurrentLanguage.ResoureceKey, "OperaterResource")}";
                            }

                            else if (string.IsNullOrEmpty(Name) || !_validateNameFunc(Name) || Name == "administrator" ||
                                     Name.Contains(" "))
                            {
                                // An empty name also reaches this branch, because the
                                // illegal-character pattern finds nothing in "". Empty, taken or
                                // reserved "administrator" names all get the already-exists
                                // message. Example: with Names = {"op1"} and _OldName = "op2",
                                // typing "op1" lands here, while retyping "op2" passes.
                                OKBtnEnable = false;
                                ErrMessage = $"{ResourceManager.GetSysResource("用户名已存在", CurrentLanguage.ResoureceKey, "OperaterResource")}";
                            }
                            else
                            {
                                OKBtnEnable = true;
                                ErrMessage = "";
                            }

                            break;
                        }

                    // Same checks as user without the reserved "administrator" name, reported with
                    // the name-exists message.
                    case "rename":
                        {
                            if (_validateNameFunc == null)
                            {
                                _validateNameFunc = p =>
                                {
                                    if (_OldName == Name)
                                        return true;
                                    foreach (var i in Names)
                                    {
                                        if (p == i)
                                        {
                                            return false;
                                        }
                                    }

                                    return true;
                                };
                            }

                            string regexMatchStr = @"[^a-zA-Z0-9_]";
                            //正则判断输入为大小写字母，数字 下划线  汉字除外
                            var _cregex = new Regex(regexMatchStr);
                            if (_cregex.Match(Name).Success)
                            {
                                OKBtnEnable = false;
                                ErrMessage = $"{ResourceManager.GetSysResource("输入非法字符", CurrentLanguage.ResoureceKey, "OperaterResource")}";
                            }
                            else if (string.IsNullOrEmpty(Name) || !_validateNameFunc(Name) ||
                                     Name.Contains(" "))
                            {
                                OKBtnEnable = false;
                                ErrMessage = $"{ResourceManager.GetSysResource("名称已存在", CurrentLanguage.ResoureceKey, "OperaterResource")}";
                            }
                            else
                            {
                                OKBtnEnable = true;
                                ErrMessage = "";
                            }

                            break;
                        }
                    // Same checks as rename, reported with the role-name message.
                    case "role":
                        {
                            if (_validateNameFunc == null)
                            {
                                _validateNameFunc = p =>
                                {
                                    if (_OldName == Name)
                                        return true;
                                    foreach (var i in Names)
                                    {
                                        if (p == i)
                                        {
                                            return false;
                                        }
                                    }

                                    return true;
                                };
                            }

                            string regexMatchStr = @"[^a-zA-Z0-9_]";
                            //正则判断输入为大小写字母，数字 下划线  汉字除外
                            var _cregex = new Regex(regexMatchStr);
                            if (_cregex.Match(Name).Success)
                            {
                                OKBtnEnable = false;
                                ErrMessage = $"{ResourceManager.GetSysResource("输入非法字符", CurrentLanguage.ResoureceKey, "OperaterResource")}";
                            }

                            else if (string.IsNullOrEmpty(Name) || !_validateNameFunc(Name) ||
                                     Name.Contains(" "))
                            {
                                OKBtnEnable = false;
                                ErrMessage = $"{ResourceManager.GetSysResource("角色名已存在", CurrentLanguage.ResoureceKey, "OperaterResource")}";
                            }
                            else
                            {
                                OKBtnEnable = true;
                                ErrMessage = "";
                            }

                            break;
                        }
                    // Backup names get no character or duplicate check. Only the 32-byte cut
                    // applies, and each edit leaves OK enabled with no message.
                    case "renamebackup":
                        {
                            if (_validateNameFunc == null)
                            {
                                _validateNameFunc = p =>
                                {
                                    if (_OldName == Name)
                                        return true;
                                    foreach (var i in Names)
                                    {
                                        if (p == i)
                                        {
                                            return false;
                                        }
                                    }

                                    return true;
                                };
                            }

                            OKBtnEnable = true;
                            ErrMessage = "";
                            break;
                        }
                    case "deviceid":
                        {
                            // Overwrites the truncated text with the raw input, so a device ID
                            // isn't held to the 16-byte cut.
                            _name = value;
                            if (_validateNameFunc == null)
                            {
                                _validateNameFunc = p =>

                                {

                                    if (_OldName == Name)
                                        return true;
                                    foreach (var i in Names)
                                    {
                                        if (p == i)
                                        {
                                            return false;
                                        }
                                    }

                                    return true;
                                };
                            }
                            string regexMatchStr = @"[^0-9]";
                            // Because it is anchored, the pattern matches only a one-character
                            // string that isn't a digit. "a" gives A, but "ab" or "1a" pass on to
                            // the later checks.
                            var _regex = new Regex("^" + regexMatchStr + "$");
                            if (_regex.Match(Name).Success)
                            {
                                OKBtnEnable = false;
                                ErrMessage = "A";
                            }
                            else if (string.IsNullOrEmpty(Name) || !_validateNameFunc(Name))
                            {
                                // Empty, or equal to an entry of Names while differing from
                                // _OldName.
                                OKBtnEnable = false;
                                ErrMessage = "B";
                            }
                            else if (string.IsNullOrEmpty(Name) || Name.ToInt() > 9999 || Name.ToInt() < 1)
                            {
                                // A ToInt result above 9999 or below 1 gives C.
                                OKBtnEnable = false;
                                ErrMessage = "C";
                            }
                            else
                            {
                                OKBtnEnable = true;
                                ErrMessage = "";
                            }

                            break;
                        }
                }
            }
            get { return _name; }
        }

        /// <summary>
        /// Returns input unchanged when its whole encoding fits maxBytes. Otherwise it builds a
        /// prefix one char at a time, adding each char's own byte count, and stops at the first
        /// char that would overflow, so no partial character is kept. Example in UTF-8 with
        /// maxBytes 16: a 17-letter ASCII string keeps its first 16 letters.
        /// </summary>
        private static string TruncateToMaxBytes(string input, int maxBytes, Encoding encoding)
        {
            byte[] inputBytes = encoding.GetBytes(input);
            if (inputBytes.Length <= maxBytes)
            {
                return input;
            }

            string result = "";
            int bytesCount = 0;
            for (int i = 0; i < input.Length; i++)
            {
                int charByteCount = encoding.GetByteCount(input[i].ToString());
                if (bytesCount + charByteCount <= maxBytes)
                {
                    result += input[i];
                    bytesCount += charByteCount;
                }
                else
                {
                    break;
                }
            }

            return result;
        }
        int _index;
        /// <summary>
        /// Set in OnDialogOpened; it is "" when the caller passed none.
        /// </summary>
        private string Type;
        /// <summary>
        /// The name being edited, which the validators accept as unchanged.
        /// </summary>
        private string _OldName;
        /// <summary>
        /// Names already taken. It stays null when the caller passes no "Names" key.
        /// </summary>
        private string[] Names;
        /// <summary>
        /// The name and index travel only in the published PopRequestEvent. The dialog result
        /// raised afterwards carries ButtonResult.OK with no parameters, so listeners read the name
        /// from the event.
        /// </summary>
        public override void OKClick(IDialogParameters dp = null)
        {
            _eventAggregator.GetEvent<PopRequestEvent>()
                .Publish(new DialogResult(ButtonResult.OK, new DialogParameters()
                {
                    {"name",Name},
                    {"Index",_index }
                }));
            RaiseRequestClose(new DialogResult(ButtonResult.OK));
        }
        /// <summary>
        /// Built on the first Name edit and not rebuilt afterwards.
        /// </summary>
        private Func<string, bool> _validateNameFunc;
        public override void OnDialogOpened(IDialogParameters parameters)
        {
            Type = parameters.GetValue<string>("Type");
            // Without a Type, the previous name and taken names are read from the "Name" and
            // "Names" keys. Type then becomes "" so the ToLower calls here and in the Name setter
            // don't fail, and no case matches it.
            if (string.IsNullOrEmpty(Type))
            {
                if (parameters.ContainsKey("Name"))
                {
                    _OldName = parameters.GetValue<string>("Name");
                }
                if (parameters.ContainsKey("Names"))
                {
                    Names = parameters.GetValue<string[]>("Names");
                }
                Type = "";
            }
            switch (Type.ToLower())
            {
                case "user":
                    {
                        if (parameters.ContainsKey("OldName"))
                        {
                            _OldName = parameters.GetValue<string>("OldName");
                            var user = parameters.GetValue<UserInfo>("User");
                            // The title template's {user} placeholder gets the user's name, or the
                            // localised administrator text when the name is exactly
                            // "administrator" (ordinal, case-sensitive).
                            Title = ResourceManager.GetSysResource("修改用户")
                                .Replace("{user}", string.Compare(user.name, "administrator", StringComparison.Ordinal) == 0
                                    ? ResourceManager.GetSysResource("管理员")
                                    : user.name);
                        }
                        else
                        {
                            Title = ResourceManager.GetSysResource("输入用户");
                        }

                        if (parameters.ContainsKey("Names"))
                        {
                            Names = parameters.GetValue<string[]>("Names");
                        }
                        break;
                    }

                case "rename":
                    {
                        if (parameters.ContainsKey("OldName"))
                        {
                            _OldName = parameters.GetValue<string>("OldName");
                            Title = ResourceManager.GetSysResource("重命名");
                        }
                        else
                        {
                            Title = ResourceManager.GetSysResource("工程名");
                        }
                        if (parameters.ContainsKey("Names"))
                        {
                            Names = parameters.GetValue<string[]>("Names");
                        }
                        break;
                    }
                // renameBackup reads no "Names" key, and its setter case doesn't check names.
                case "renamebackup":
                    {
                        if (parameters.ContainsKey("OldName"))
                        {
                            _OldName = parameters.GetValue<string>("OldName");
                            Title = ResourceManager.GetSysResource("重命名");
                        }
                        else
                        {
                            Title = ResourceManager.GetSysResource("备份文件名");
                        }
                        break;
                    }
                case "deviceid":

                    {
                        // Device IDs read OldName without checking for the key first, and set no
                        // Title.
                        _OldName = parameters.GetValue<string>("OldName");
                        if (parameters.ContainsKey("Names"))
                        {
                            Names = parameters.GetValue<string[]>("Names");
                        }

                        break;
                    }
                // factoryRestor gets a title and the name lists. The Name setter has no case for
                // it, so its input is only truncated to 16 bytes.
                case "factoryrestor":
                    {
                        if (parameters.ContainsKey("OldName"))
                        {
                            _OldName = parameters.GetValue<string>("OldName");
                            Title = ResourceManager.GetSysResource("重命名");
                        }
                        else
                        {
                            Title = ResourceManager.GetSysResource("备份文件名");
                        }
                        if (parameters.ContainsKey("Names"))
                        {
                            Names = parameters.GetValue<string[]>("Names");
                        }
                        break;
                    }
                case "role":
                    {
                        if (parameters.ContainsKey("OldName"))
                        {
                            _OldName = parameters.GetValue<string>("OldName");
                            var role = parameters.GetValue<RoleInfo>("Role");
                            // The {role} placeholder in the title template is replaced with the
                            // role's name.
                            Title = ResourceManager.GetSysResource("修改角色")
                                .Replace("{role}", role.name);
                        }
                        else
                        {
                            Title = ResourceManager.GetSysResource("输入角色");
                        }

                        if (parameters.ContainsKey("Names"))
                        {
                            Names = parameters.GetValue<string[]>("Names");
                        }
                        break;
                    }
            }
        }
    }
}
