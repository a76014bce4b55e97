/*
 * Node of a checkable tree for binding, holding a name, a list of children, a parent, a tri-state
 * check value, selection and layout flags, and an index. Assigning IsChecked always stores the
 * value, raises PropertyChanged and then fires Checked, with no equality test, so handlers run
 * even when the value is unchanged. Every constructor starts Children as an empty list and sets
 * IsChecked to false. No shown code assigns Parent, so callers set it themselves.
 */
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows;

namespace Mconsole.Modules.Models.Win
{
    public class CommonTreeView : BindableBase
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private CommonTreeView _parent;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<CommonTreeView> _children;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _nodeName;

        /// <summary>
        /// Public field: writing it directly skips both PropertyChanged and the Checked event.
        /// </summary>
        public bool? _isChecked;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _isFirstItem;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Visibility _onOffVisibility;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _isSelected;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _index;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Action<CommonTreeView> _Checked;

        public event Action<CommonTreeView> Checked
        {
            add { _Checked += value; }
            remove { _Checked -= value; }
        }
        public CommonTreeView Parent
        {
            get { return _parent; }
            set { SetProperty(ref _parent, value); }
        }

        /// <summary>
        /// Children is a plain List, so adding or removing nodes raises no notification; only
        /// replacing the whole list does.
        /// </summary>
        public List<CommonTreeView> Children
        {
            get { return _children; }
            set { SetProperty(ref _children, value); }
        }

        public string NodeName
        {
            get { return _nodeName; }
            set { SetProperty(ref _nodeName, value); }
        }
        public bool? IsChecked
        {
            get { return _isChecked; }
            // The setter raises PropertyChanged and then the Checked event.
            set
            {
                 _isChecked = value;
                // SetIsChecked only stores the value in _isChecked; its two flags are not read, so
                // nothing spreads to children or the parent here.
                SetIsChecked(value, true, true);
                RaisePropertyChanged(nameof(IsChecked));
                _Checked?.Invoke(this);
            }
        }

        public bool IsFirstItem
        {
            get { return _isFirstItem; }
            set { SetProperty(ref _isFirstItem, value); }
        }

        public Visibility OnOffVisibility
        {
            get { return _onOffVisibility; }
            set { SetProperty(ref _onOffVisibility, value); }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set { SetProperty(ref _isSelected, value); }
        }

        public int Index
        {
            get { return _index; }
            set { SetProperty(ref _index, value); }
        }
        public CommonTreeView(string name, bool isfirst, Visibility onoff, bool IsSelected,int index)
        {
            this.NodeName = name;
            this.IsFirstItem = isfirst;
            this.OnOffVisibility = onoff;
            this.IsSelected = IsSelected;
            this.Children = new List<CommonTreeView>();
            // Runs the IsChecked setter, so construction raises PropertyChanged and invokes
            // Checked, though nothing can have subscribed yet.
            this.IsChecked = false;
            this.Index = index;
           

        }
        public CommonTreeView(string name)
        {
            this.Children = new List<CommonTreeView>();
            this.NodeName = name;
            this.IsChecked = false;
        }
        public CommonTreeView()
        {
            this.Children = new List<CommonTreeView>();
            this.IsChecked = false;
        }

        private void SetIsChecked(bool? value, bool checkedChildren, bool checkedParent)
        {
            this._isChecked = value;
        }
        /// <summary>
        /// Derives the parent's tri-state value from all of its children. If every child's
        /// IsChecked matches, the parent takes that value; otherwise it gets null. For children
        /// true, true, false, the loop stops at the third child and yields null, and an empty
        /// Children list also yields null. The result goes through SetIsChecked, so the parent
        /// raises neither PropertyChanged nor Checked.
        /// </summary>
        private void CheckParentCheckState()
        {
            if (_parent != null)
            {
                bool? _checked = null;
                for (int i = 0; i < _parent.Children.Count; i++)
                {
                    if (i == 0)
                        _checked = _parent.Children[i].IsChecked;
                    else if (_checked != _parent.Children[i].IsChecked)
                    {
                        _checked = null;
                        break;
                    }
                }
                _parent.SetIsChecked(_checked, false, true);
            }
        }

        /// <summary>
        /// Appends the child without setting its Parent, then assigns this node's IsChecked, which
        /// raises PropertyChanged and Checked on this node.
        /// </summary>
        public void CreateTreeWithChildre(CommonTreeView children, bool? isChecked)
        {
            this.Children.Add(children);
            this.IsChecked = isChecked;

        }

    }
}
