/*
 * Bindable item types for combo boxes and check-box lists: each pairs a display text with a string
 * value, one also carries a device record, and the check-box item reports every change of its tick
 * through an event raised on the UI dispatcher.
 */
using DevOperate;
using Mconsole.Commom;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Regions;
using System;
using System.Windows;

namespace Mconsole.Modules.ViewModels
{
    public class ComboxItemStrInfo: BindableBase
    {
        private string _proname;
        /// <summary>
        /// 显示参数
        /// </summary>
        public string ProName
        {
            get { return _proname; }
            // Plain assignment without SetProperty, so a change made after binding raises no
            // PropertyChanged.
            set { _proname = value; }
        }

        private string _value;

        /// <summary>
        /// 值
        /// </summary>
        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }
        public DevRelatedInfo DeviceInfo { set; get; }


    }
    public class ComboxItemStr : BindableBase
    {
        private string _proname;
        /// <summary>
        /// 显示参数
        /// </summary>
        public string ProName
        {
            get { return _proname; }
            set { _proname = value; }
        }

        private string _value;

        /// <summary>
        /// 值
        /// </summary>
        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }

    }
    public class CheckBoxItem:BindableBase
    {
        private string _proname;
        /// <summary>
        /// 显示参数
        /// </summary>
        public string ProName
        {
            get { return _proname; }
            set { _proname = value; }
        }

        private string _value;

        /// <summary>
        /// 值
        /// </summary>
        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }

        private bool _selected;

        public bool IsSelected
        {
            // SetProperty stores the value and notifies, and CheckEvent then runs on every
            // assignment, even when the value is unchanged, so listeners see each set.
            set { SetProperty(ref _selected, value); CheckEvent(); }
            get { return _selected; }
        }

        public event Action IsCheckEvent;

        private DelegateCommand _CheckCommand;

        public DelegateCommand CheckCommand
        {
            // Created on first read and reused afterwards; executing it raises IsCheckEvent
            // without touching IsSelected.
            get { return _CheckCommand ?? (_CheckCommand = new DelegateCommand(CheckEvent)); }
        }

        /// <summary>
        /// checkbox 选择事件
        /// </summary>
        private void CheckEvent()
        {
            // Invoke blocks until the handlers have run on the UI thread, so a setter called from
            // another thread waits for them; Application.Current must exist when this runs.
            Application.Current.Dispatcher.Invoke(()=>IsCheckEvent?.Invoke());
        }

        

    }
}
