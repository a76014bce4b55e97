/*
 * Carries one permission code on a method or class; AllowMultiple lets a single target carry
 * several of these attributes, each with its own code.
 */
using System;

namespace Mconsole.RBAC.Attributes
{
    /// <summary>
    /// 需要权限特性，用于方法级权限控制
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Class, AllowMultiple = true)]
    public class RequiresPermissionAttribute : Attribute
    {
        public string PermissionCode { get; set; }

        public RequiresPermissionAttribute(string permissionCode)
        {
            PermissionCode = permissionCode;
        }
    }
}
