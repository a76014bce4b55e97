/*
 * Seven member kinds, numbered 0 to 6 in declaration order.
 */
namespace AppHelper.Model
{
    /// <summary>
    /// XamlAttribute 标记的成员类型
    /// </summary>
    public enum XamlTypeEnum
    {
        Code,
        Type,
        Object,
        Style,
        Src,
        Key,
        Val
    }
}
