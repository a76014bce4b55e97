using Mconsole.RBAC.Models;

namespace Mconsole.RBAC.entitys
{
    /// <summary>A role as the name dialogs show it: its role name.</summary>
    public class RoleInfo : Role
    {
        public string name { get => RoleName; set => RoleName = value; }
    }
}
