using Mconsole.Commom.Attributes;
using Prism.Mvvm;

namespace  Mconsole.Commom.Models
{

    /// <summary>
    /// 语言下拉列表基类 <see cref="BindableBase.OnPropertyChanged(string)"/>
    /// </summary>
    public class CbbItemBase:BindableBase
    {
        
        /// <summary>
        /// Plain setter raises no change notification, so a bound view does not refresh when
        /// ProName changes.
        /// </summary>
        private string _proname;
        /// <summary>
        /// 属性名称 - 中英切换
        /// </summary>
        [Language]
        public string ProName
        {
            get { return _proname; }
            set { _proname = value; }
        }


        /// <summary>
        /// 属性Key(ID)
        /// </summary>
        public string Key { get; set; }
    }

    /// <summary>
    /// UINT 类型的 属性 通过语言切换值
    /// </summary>
    public class ComboxItemLangUint:CbbItemBase
    {
        /// <summary>
        /// No change notification on set.
        /// </summary>
        private uint _value;
        /// <summary>
        /// 属性Value
        /// </summary>
        public uint Value
        {
            get { return _value; }
            set { _value = value; }
        }


    }

    /// <summary>
    /// string 类型的 属性 通过语言切换值
    /// </summary>
    public class ComboxItemLangStr : CbbItemBase
    {
        /// <summary>
        /// No change notification on set.
        /// </summary>
        private string _value;
        /// <summary>
        /// 属性Value
        /// </summary>
        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }


    }
}
