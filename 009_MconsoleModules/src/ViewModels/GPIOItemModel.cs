/*
 * Holds bindable state for one GPIO entry and for a small numeric-input box. Every notifying
 * setter goes through Prism's SetProperty, so bound views are told only when a value actually
 * changes. GPIOItemModel groups a display name, a list of byte-valued choices with the chosen one,
 * a numeric box, a text value, a control-type code and a visibility flag. ReadByte, ConfigData and
 * ByChangeItemNames are plain auto-properties and raise no notification. TextBoxModel bundles a
 * float value with its minimum, maximum and step.
 */
using DevOperate;
using Mconsole.Commom;
using Mconsole.Commom.Communication;
using Mconsole.Commom.Models.Database;
using Mconsole.Commom.Models.Win;
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Mconsole.Modules.ViewModels

{
    public partial class GPIOItemModel : BindableBase
    {
        /// <summary>
        /// 按键名称
        /// </summary>
        string _name;
        public string Name
        {
            get { return _name; }
            // SetProperty compares the old and new value with the default equality comparer. An
            // equal value is ignored and raises no PropertyChanged.
            set { SetProperty(ref _name, value); }
        }
        ObservableCollection<ComboxItemByte> _datalist;
        public ObservableCollection<ComboxItemByte> DataList
        {
            get { return _datalist; }
            set { SetProperty(ref _datalist, value); }
        }
        ComboxItemByte _selectModel;
        public ComboxItemByte SelectModel
        {
            get { return _selectModel; }
            set { SetProperty(ref _selectModel, value); }
        }
        TextBoxModel _numText;
        public TextBoxModel NumText
        {
            get { return _numText; }
            set { SetProperty(ref _numText, value); }
        }
        string _strText;
        public string StrText
        {
            get { return _strText; }
            set { SetProperty(ref _strText, value); }
        }
        int _controlType;
        public int ControlType
        {
            get { return _controlType; }
            set { SetProperty(ref _controlType, value); }
        }
        bool _isVisibility;
        public bool IsVisibility
        {
            get { return _isVisibility; }
            set { SetProperty(ref _isVisibility, value); }
        }
        public event Action<GPIOItemModel> SelectChange;
        public byte ReadByte { get; set; }
        public GPIOParamModel ConfigData { get; set; }
        public List<string> ByChangeItemNames { get; set; }
    }
    /// <summary>
    /// Each setter stores the float as given. Nothing in this class keeps Value within
    /// MinValue..MaxValue or snaps it to Step.
    /// </summary>
    public class TextBoxModel : BindableBase
    {
        float _value;
        public float Value
        {
            get { return _value; }
            set { SetProperty(ref _value, value); }
        }
        float _minValue;
        public float MinValue
        {
            get { return _minValue; }
            set { SetProperty(ref _minValue, value); }
        }
        float _maxValue;
        public float MaxValue
        {
            get { return _maxValue; }
            set { SetProperty(ref _maxValue, value); }
        }
        float _step;
        public float Step
        {
            get { return _step; }
            set { SetProperty(ref _step, value); }
        }
    }
}
