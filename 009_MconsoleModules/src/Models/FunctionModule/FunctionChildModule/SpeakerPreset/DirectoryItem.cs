/*
 * Describes one entry of a speaker preset file list: a numbered file or directory with its name
 * and path, a lock flag with stored password bytes, the saved speaker data it carries, and
 * in-place rename state. The properties above the Preset block notify through Prism's SetProperty.
 * The auto-properties from PresetName onward are plain and raise no change notification, so a
 * bound view only picks them up when it reads them again.
 */
using DevOperate;
using Mconsole.Commom.Models;
using Prism.Mvvm;

namespace Mconsole.Modules.Models.FunctionModule.FunctionChildModule.SpeakerPreset
{
  public  class DirectoryItem: BindableBase
    {
        private int _No;
        private string _name;
        private string _path;
        private bool _isdirectory;
        private bool _islock;
        private byte[] _password;
        private SavedSpkData _spkdata;
        private bool _edit;
        private bool _isFocus;
        private string _editName;

        public int No
        {
            get { return _No; }
            set { SetProperty(ref _No, value); }
        }
        public string Name
        {
            get { return _name; }
            set { SetProperty(ref _name, value); }
        }
        public string Path
        {
            get { return _path; }
            set { SetProperty(ref _path, value); }
        }
        public bool IsDirectory
        {
            get { return _isdirectory; }
            set { SetProperty(ref _isdirectory, value); }
        }

        public bool IsLock
        {
            get { return _islock; }
            set { SetProperty(ref _islock, value); }
        }

        public byte[] PassWord
        {
            get { return _password; }
            set { SetProperty(ref _password, value); }
        }

        public SavedSpkData SpkData
        {
            get { return _spkdata; }
            set { SetProperty(ref _spkdata, value); }
        }

        //编辑时的控件位置
        public bool Edit
        {
            get { return _edit; }
            // Every assignment to Edit, including setting it to false, also sets IsFocus to true.
            // IsFocus is set after Edit's own notification has gone out. Once IsFocus is already
            // true, SetProperty sees no change and raises nothing for it.
            set { SetProperty(ref _edit, value); IsFocus = true; }
        }
        public bool IsFocus
        {
            get { return _isFocus; }
            set { SetProperty(ref _isFocus, value); }
        }
        //事件开始编辑
        public string EditName
        {
            get { return _editName; }
            set { SetProperty(ref _editName, value); }
        }

        /// <summary>What the preset dialog's file list shows of a preset file.</summary>
        public string PresetName { get; set; }
        public string PresetId { get; set; }
        public string PresetActiveStatus { get; set; }
        public string PresetDetail { get; set; }
        public string LastUpdateTime { get; set; }
        public string SpaceUsed { get; set; }
        public string PresetNameaddFolderType { get; set; }
        public string OldName { get; set; }
        public string FolderType { get; set; }
    }
}
