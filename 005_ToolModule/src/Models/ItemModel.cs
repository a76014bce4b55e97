/*
 * Bindable list item with a key, a name and a selection flag. Key and Name raise PropertyChanged
 * through Prism's BindableBase on every set. IsSelected raises SelectEvent instead and passes the
 * item itself to listeners.
 */
using System;
using Prism.Mvvm;

namespace ToolModule.Models
{
    /// <summary>
    /// 扩展UI控件Item模型
    /// </summary>
    public class ItemModel : BindableBase
    {
        private string _key;

        /// <summary>
        /// 键
        /// </summary>
        public string Key
        {
            get { return _key; }
            set
            {
                _key = value;
                this.RaisePropertyChanged();
            }
        }

        private string _name;
        /// <summary>
        /// 名称
        /// </summary>
        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                this.RaisePropertyChanged();

            }
        }

        private bool _isSelected;
        /// <summary>
        /// 是否勾选
        /// </summary>
        public bool IsSelected
        {
            get { return _isSelected; }
            // Every set fires SelectEvent, even when the value is unchanged, and no
            // PropertyChanged is raised for IsSelected.
            set
            {
                _isSelected = value;
                SelectEventInvoke();
            }
        }

        /// <summary>
        /// 勾选事件
        /// </summary>
        public event Action<ItemModel> SelectEvent;
       
        private void SelectEventInvoke()
        {
            SelectEvent?.Invoke(this);
        }
    }
}
