using Mconsole.RBAC.Models;

namespace Mconsole.RBAC.entitys
{
    /// <summary>A user as the name dialogs show it: its login name.</summary>
    public class UserInfo : User
    {
        public string name { get => Username; set => Username = value; }
    }
}
