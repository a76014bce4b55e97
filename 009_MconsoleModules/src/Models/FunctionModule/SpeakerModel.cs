/*
 * A bindable speaker-channel model that adds gain, a channel name, a selection flag and four
 * button-selection flags to the base fields, along with a group command. The command is created on
 * first read and cached, and it passes its string parameter to Group_Click. Group_Click is virtual
 * and empty here, so only an override gives a click any effect. GroupClickAction only stores the
 * callback and notifies that it changed.
 */
using DevOperate;
using Prism.Commands;
using System;
using System.Diagnostics;

namespace Mconsole.Modules.Models.FunctionModule
{
    public class SpeakerModel : FunctionModelBase
    {
        private ProGain _gainValue;
        private ProChanel_Name_Set _chanel_Name;
        private bool _isSelect;
        private bool _btnSelected0;
        private bool _btnSelected1;
        private bool _btnSelected2;
        private bool _btnSelected3;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Action<int,string> ProSettingChanged;

        private DelegateCommand<string> _groupCommand;

        public ProGain GainValue
        {
            get { return _gainValue; }
            set { SetProperty(ref _gainValue, value); }
        }
        public ProChanel_Name_Set Chanel_Name
        {
            get { return _chanel_Name; }
            set { SetProperty(ref _chanel_Name, value); }
        }
        public bool IsSelect
        {
            get { return _isSelect; }
            set { SetProperty(ref _isSelect, value); }
        }
        public bool BtnSelected0
        {
            get { return _btnSelected0; }
            set { SetProperty(ref _btnSelected0, value); }
        }
        public bool BtnSelected1
        {
            get { return _btnSelected1; }
            set { SetProperty(ref _btnSelected1, value); }
        }
        public bool BtnSelected2
        {
            get { return _btnSelected2; }
            set { SetProperty(ref _btnSelected2, value); }
        }
        public bool BtnSelected3
        {
            get { return _btnSelected3; }
            set { SetProperty(ref _btnSelected3, value); }
        }
       

        /// <summary>
        /// Reads and writes the private delegate field directly, so setting a new callback replaces
        /// any previous one instead of adding to it.
        /// </summary>
        public Action<int,string> GroupClickAction
        {
            get { return ProSettingChanged; }
            set { SetProperty(ref ProSettingChanged, value); }
        }

       public virtual void Group_Click(string parameter)
        {

        }

        
       public DelegateCommand<string> GroupCommand
        {
            get
            {
                // The same command instance is returned on every read, so bindings made before and
                // after the first access share it.
                return _groupCommand ?? (_groupCommand =
                       new DelegateCommand<string>(Group_Click));
            }
        }
    }
}
