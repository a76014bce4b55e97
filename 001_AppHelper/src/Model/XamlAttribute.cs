/*
 * An attribute holding a XamlTypeEnum value that can also be changed after construction; the
 * parameterless constructor leaves the enum's zero value.
 */
using System;

namespace AppHelper.Model
{
    public class XamlAttribute : Attribute
    {
        private XamlTypeEnum _xamlType;

        public XamlAttribute()
        {
        }

        public XamlAttribute(XamlTypeEnum type)
        {
            _xamlType = type;
        }

        public XamlTypeEnum XamlType
        {
            get => _xamlType;
            set => _xamlType = value;
        }
    }
}
