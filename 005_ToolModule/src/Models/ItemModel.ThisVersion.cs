/*
 * A selectable key and name pair that notifies bindings on change and tells subscribers through
 * SelectEvent when its selection state flips.
 */
using Prism.Mvvm;
using System;

namespace ToolModule.Models
{
    public class ItemModel:BindableBase
    {
        /// <summary>
        /// 选择
        /// </summary>
        public event Action<ItemModel> SelectEvent;

        /// <summary>
        /// 键
        /// </summary>
        /// <value>The key.</value>
        private string _key;
        public string Key { get { return _key; } set { SetProperty(ref _key, value); } }

        /// <summary>
        /// 设备名称
        /// </summary>
        /// <value>The name of the dev.</value>
        private string _name;
        public string Name { get { return _name; } set { SetProperty(ref _name, value); } }

        /// <summary>
        /// 是否选择
        /// </summary>
        /// <value>true</value>
        /// <c>false</c>
        private bool _isSelected;
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                // Prism's SetProperty runs this callback only when the value actually changes, so
                // assigning the same state twice raises SelectEvent once. It fires for deselection
                // as well as selection, so subscribers should read IsSelected.
                SetProperty(ref _isSelected, value, new Action(()=> {
                    SelectEventInvoke();
                }));
            }
        }
        private void SelectEventInvoke()
        {
            if (SelectEvent != null)
            {
                SelectEvent(this);
            }
        }
    }
}
