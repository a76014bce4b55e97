/*
 * Marks a language-related enum or menu entry with either a language type or a sub-item flag. Each
 * constructor sets only one of the two properties, and both properties can also be set afterwards
 * through attribute named arguments.
 */
using System;

namespace Mconsole.Commom.Attributes
{
    /// <summary>
    /// 枚举语言属性
    /// </summary>
    public class LanguageAttribute : Attribute
    {
        /// <summary>
        /// Stays at the enum's default value unless the enum constructor or the Type setter assigns
        /// it.
        /// </summary>
        private Enum_Lang_Type _type;
        private bool _isSubItem;
        /// <summary>
        /// 为语言菜单定制
        /// </summary>
        /// <param name="isSubItem"></param>
        public LanguageAttribute(bool isSubItem)
        {
            _isSubItem = isSubItem;
        }
        public LanguageAttribute()
        {
                
        }
        /// <summary>
        /// 为语言菜单定制
        /// </summary>
        /// <param name="enum_Lang"></param>
        public LanguageAttribute(Enum_Lang_Type enum_Lang)
        {
            _type = enum_Lang;
        }
        /// <summary>
        /// 获取或设置语言类型
        /// </summary>
        public Enum_Lang_Type Type
        {
            get { return _type; }
            set { _type = value; }
        }
        public bool IsSubItem
        {
            get { return _isSubItem; }
            set { _isSubItem = value; }
        }
    }
}
