namespace Mconsole.Commom.Models
{
    /// <summary>
    ///按钮显示
    /// </summary>
    public enum Enum_BtnShow
    {
        /// <summary>
        /// Members take implicit values from 0 in order, so All is the default and reordering
        /// renumbers the rest.
        /// </summary>
        All,
        /// <summary>
        /// 取消
        /// </summary>
        Cancel,
        /// <summary>
        /// 是
        /// </summary>
        Yes,
        /// <summary>
        /// 否
        /// </summary>
        No,
        /// <summary>
        /// 是和取消
        /// </summary>
        YesAndCancel,
        YesAnNo,
        /// <summary>
        /// 确认
        /// </summary>
        OK,
        /// <summary>
        /// 关闭
        /// </summary>
        Close,
        /// <summary>
        /// 确认和关闭(右边是确认)
        /// </summary>
        OKAndClose,
        /// <summary>
        /// 没有按键
        /// </summary>
        NULL,
        /// <summary>
        /// Not chosen yet: the dialog has not been told which buttons to show.
        /// </summary>
        None
    }
}
