/*
 * Bindable menu entry with nested submenus. ClickCommand routes through Click, which raises
 * Click_Event with the entry's NameSpace only when the item is both enabled and visible, and
 * leaves the navigation itself to whoever subscribes. Most properties raise change notification
 * through SetProperty; DevID and IsEnabelType are plain auto-properties and do not. A second group
 * of properties describes a device menu group with a header, a device list, a display order and a
 * check state.
 */
using Mconsole.Commom.Attributes;
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using Prism.Mvvm;
using Prism.Regions;
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Media;

namespace  Mconsole.Commom.Models
{
    /// <summary>
    ///菜单指示
    /// </summary>
    public class MenuInfo : BindableBase
    {
        /// <summary>
        /// 菜单名称
        /// </summary>
        private string name;

        /// <summary>
        /// 图标
        /// </summary>
        private Geometry icon;
        /// <summary>
        /// 主键
        /// </summary>
        private string _key;

        /// <summary>
        /// 界面标题与名称
        /// </summary>
        private string title;

        private string nameSpace;

        /// <summary>
        /// 是否可用
        /// </summary>
        private bool isEnable;

        private bool isVisable;

        /// <summary>
        /// 是否被选中
        /// </summary>
        private bool isSelected;

        private ResourceDictionary _currentDictionary;

        /// <summary>
        /// 二级 菜单
        /// </summary>
        private ObservableCollection<MenuInfo> subMenus;

        /// <summary>
        /// 外层点击事件 (控制视口的跳转等)
        /// </summary>
        public event Action<string> Click_Event;

        /// <summary>
        /// Region Commond
        /// </summary>
        public DelegateCommand<string> ClickCommand { get; private set; }

        public MenuInfo()
        {
            // The command parameter is accepted but Click ignores it; the payload sent out is
            // always NameSpace.
            ClickCommand = new DelegateCommand<string>(Click);
        }

        /// <summary>
        /// region 跳转 -调此方法
        /// </summary>
        /// <param name="data"></param>
        private void Click(string data)
        {
            // Both flags must be true; for example, an item with IsEnable true and IsVisable false
            // raises nothing.
            if (this.IsEnable && this.IsVisable)
            {
                // Null-conditional, so a click with no subscriber does nothing.
                this.Click_Event?.Invoke(this.NameSpace);

            }
        }


        public string Name { get => name; set => SetProperty(ref name, value); }


        /// <summary>
        /// 设备类型
        /// </summary>
        public uint DevID { get; set; }



        public Geometry Icon { get => icon; set => SetProperty(ref icon, value); }

        public string Key { get => _key; set => SetProperty(ref _key, value); }

        /// <summary>
        /// 可由多种语言转换传入
        /// </summary>
        [Language]
        public string Title { get => title; set => SetProperty(ref title, value); }


        public string NameSpace { get => nameSpace; set => SetProperty(ref nameSpace, value); }


        /// <summary>
        /// Plain auto-property: changing it raises no PropertyChanged, unlike its neighbours.
        /// </summary>
        public string IsEnabelType { get; set; }

        /// <summary>
        /// 菜单指示
        /// </summary>
        public bool IsEnable { get => isEnable; set => SetProperty(ref isEnable, value); }

        public bool IsVisable { get => isVisable; set => SetProperty(ref isVisable, value); }

        /// <summary>
        /// 选择状态
        /// </summary>
        public bool IsSelected { get => isSelected; set => SetProperty(ref isSelected, value); }

        [Language(true)]
        public ObservableCollection<MenuInfo> SubMenus { get => subMenus; set => SetProperty(ref subMenus, value); }

        /// <summary>
        /// Lookup source for GetResource; it must be assigned before GetResource looks up a
        /// non-empty key.
        /// </summary>
        public ResourceDictionary CurrentDictionary { get => _currentDictionary; set => SetProperty(ref _currentDictionary, value); }

        private string _header;
        private ObservableCollection<DevOperate.DevInterface> _menulist;
        private int _displayorder;
        private bool _isChecked;

        /// <summary>
        /// 设备菜单分组：标题、设备类型列表、排序与选中状态
        /// </summary>
        public string Header { get => _header; set => SetProperty(ref _header, value); }

        /// <summary>
        /// Holds DevOperate.DevInterface entries for the group described by Header.
        /// </summary>
        public ObservableCollection<DevOperate.DevInterface> Menulist { get => _menulist; set => SetProperty(ref _menulist, value); }

        public int Displayorder { get => _displayorder; set => SetProperty(ref _displayorder, value); }

        public bool IsChecked { get => _isChecked; set => SetProperty(ref _isChecked, value); }

        /// <summary>
        /// Get Resource Value
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        private string GetResource(string key)
        {
            // Null or empty keys are returned as given, without consulting the dictionary.
            if (string.IsNullOrEmpty(key))
            {
                return key;
            }
            string str = string.Empty;
            // ResourceDictionary returns null for an absent key, which leaves str as string.Empty.
            object strObj = this.CurrentDictionary[key];
            if (strObj != null)
            {
                // A non-string resource, such as a brush, becomes null through the as cast.
                str = strObj as string;
            }
            return str;
        }


    }
}
