/*
 * A check box entry with show/hide state for WPF binding. Every check change is pushed to
 * listeners together with the entry's Type string, and Clone gives a detached copy.
 */
using Prism.Mvvm;
using System;
using System.Windows;

namespace Mconsole.Modules.Models.Meeting
{
    public class ItemModel : BindableBase,ICloneable
    {
        bool _ischecked;
        public bool IsChecked
        {
            get => _ischecked;

            set
            {
                // The event is raised on every assignment, even when SetProperty finds the value
                // unchanged, and it carries the stored value plus Type.
                SetProperty(ref _ischecked, value);
                IsCheckedChanged(_ischecked, Type);
            }
        }

        public string Name { get; set; }

        Visibility _visable;

        /// <summary>
        /// 是否显示
        /// </summary>
        public Visibility Visable { get => _visable; set => SetProperty(ref _visable, value); }

        /// <summary>
        /// 类型
        /// </summary>
        public string Type { get; set; }

        public event Action<bool, string> IsCheckedChangedEvent;

        private void IsCheckedChanged(bool ischeck, string type)
        {
            if (IsCheckedChangedEvent != null)
            {
                IsCheckedChangedEvent(ischeck, type);
            }
        }



        public object Clone()
        {

            // The copy has no subscribers, so assigning IsChecked here raises nothing.
            return new ItemModel()
            {
                IsChecked = IsChecked,
                Name = Name,
                Visable=Visable,
                Type=Type,
            };
        }
    }
}
