/*
 * Bindable group record holding a name, a LAN group number and an index, each tagged with a
 * PresetData key; setters go through SetProperty, which raises change notification only when the
 * value differs.
 */
using Prism.Mvvm;

using System;

using AppHelper.Attributes;

namespace DevOperate
{
    public class ProGroup : BindableBase, ICloneable
    {
        /// <summary>
        /// 分组名称
        /// </summary>
        private string _NameText;
        [PresetData("name")]
        public string NameText { get => _NameText; set => SetProperty(ref _NameText, value); }

        private byte _groupNo;
        [PresetData("lan_group")]
        public byte GroupNo { get => _groupNo; set => SetProperty(ref _groupNo, value); }

        /// <summary>
        /// 分组Index;
        /// </summary>
        private byte _index;
        [PresetData("number")]
        public byte Index { get => _index; set => SetProperty(ref _index, value); }
        /// <summary>
        /// Shallow copy, but every field is a string or byte, so the copy's values are independent
        /// of the original.
        /// </summary>
        public object Clone()
        {
            return (ProGroup)MemberwiseClone();
        }
    }
}
