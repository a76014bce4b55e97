namespace Mconsole.Themes.Models
{
    /// <summary>
    /// Kind of a theme setting. Values are implicit (0, 1, 2), so reordering members changes them.
    /// </summary>
    public enum ThemeItem_Type
    {
        /// <summary>
        /// 颜色
        /// </summary>
        Color,

        /// <summary>
        /// 圆角度
        /// </summary>
        CornerRadius,

        /// <summary>
        /// 字体大小
        /// </summary>
        FontSize
    }
}
