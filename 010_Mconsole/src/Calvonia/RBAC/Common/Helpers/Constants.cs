/*
 * Holds the string names of element types, element names and roles that fit PermissionManager's
 * arguments. For example, "Ui" and "DeleteButton" read and write the key
 * "Permission:Ui:DeleteButton".
 */
namespace Calvonia.RBAC.Common.Helpers
{
    /// <summary>
    /// 界面元素类型
    /// </summary>
    public static class ElementTypeConstants
    {
        public const string UI = "Ui";
        public const string Common = "Common";
    }

    /// <summary>
    /// 界面元素名称
    /// </summary>
    public static class ElementNameConstants
    {
        public const string DELETE_BUTTON = "DeleteButton";
        public const string EDIT_BUTTON = "EditButton";
        public const string SAVE_BUTTON = "SaveButton";
        public const string EXPORT_BUTTON = "ExportButton";
        public const string MENU = "Menu";
        public const string SYSTEM_CONFIG = "SystemConfig";
        public const string VIEW_DEVICES = "ViewDevices";
    }

    /// <summary>
    /// 角色名称
    /// </summary>
    public static class RoleConstants
    {
        public const string Admin = "Admin";
        public const string Root = "Root";
        /// <summary>
        /// Admin 或 Root（逗号并列）
        /// </summary>
        public const string AdminOrRoot = Admin + "," + Root;
    }
}
