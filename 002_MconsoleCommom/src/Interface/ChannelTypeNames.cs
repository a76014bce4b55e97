using DevOperate;
using System;
using System.Linq;
using Calvonia.Commom.Extensions;

namespace Mconsole.Commom.Interface
{
    /// <summary>
    /// The channel type a channel label names ("{title}---{type text}", the type text being the
    /// type's description).
    /// </summary>
    public static class ChannelTypeNames
    {
        public static Enum_Channel_Type GetChannelTypeByString(this ICustomerVerify verify, string value)
        {
            string text = value?.Substring(value.LastIndexOf("---", StringComparison.Ordinal) + 3) ?? string.Empty;
            return Enum.GetValues(typeof(Enum_Channel_Type)).Cast<Enum_Channel_Type>()
                .FirstOrDefault(t => EnumHelper.DESCRIPTION(t) == text);
        }
    }
}
