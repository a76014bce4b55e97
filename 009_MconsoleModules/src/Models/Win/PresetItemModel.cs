/*
 * Represents one selectable preset entry, holding a project name, an index and a preset number for
 * binding. Setting Select stores the value and then raises SelectedEvent with the current
 * selection, so a listener can react to selection changes.
 */
using DevOperate;
using Mconsole.Commom;
using Prism.Mvvm;
using System;
#nullable enable
namespace Mconsole.Modules.Models.Win
{
   public class PresetItemModel: BindableBase
    {
        /// <summary>
        /// 工程名
        /// </summary>
        string _projectName = string.Empty;
        /// <summary>
        /// 序号
        /// </summary>
        int _index;
        /// <summary>
        /// preset编号
        /// </summary>
        int presetNo;
        public event Action<bool>? SelectedEvent;
        /// <summary>
        /// 工程名
        /// </summary>
        public string ProjectName { get => _projectName; set=> SetProperty(ref _projectName, value); }
        /// <summary>
        /// 序号
        /// </summary>
        public int Index { get => _index; set => SetProperty(ref _index, value); }
        /// <summary>
        /// preset编号
        /// </summary>
        public int PresetNo { get => presetNo; set => SetProperty(ref presetNo, value); }
        /// <summary>
        /// 选中状态
        /// </summary>
        bool _select;
        /// <summary>
        /// 选中状态
        /// </summary>
        public bool Select 
        { 
            get => _select; 
            set 
            { 
                SetProperty(ref _select, value);
                // Runs after SetProperty, so handlers see the new value; it fires on every
                // assignment, even when the value is unchanged.
                SelectEvventInvoke();
            }
        }
        void SelectEvventInvoke()
        {
            SelectedEvent?.Invoke(Select);
        }
    }
}
