/*
 * Points RBACDataBase at a new temp file for each test and builds UserService and
 * PermissionService over the same DAL objects. Rows that the helpers insert are therefore what
 * login and the permission checks read. Each test stores permissions, an "Operator" role granted
 * some of them and a user "op", then logs in. It then checks code checks, element-type checks,
 * element rules that hide or disable, and the role permission tree's save, export and import.
 * HasPermission answers for the logged-in user, so it denies everything before Login and again
 * after Logout.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Calvonia.RBAC.Common.Helpers;
using Calvonia.RBAC.ViewModels;
using Mconsole.RBAC.Behaviors;
using Mconsole.RBAC.DAL;
using Mconsole.RBAC.Models;
using Mconsole.RBAC.Services;
using Prism.Events;
using Xunit;

namespace Mconsole.Tests.RBAC
{
    /// <summary>
    /// Users, roles and permissions stored in a fresh database file per test, wired as RBACModule wires them.
    /// </summary>
    public class RBACTests : IDisposable
    {
        /// <summary>
        /// A GUID in the name gives each test its own database file, which Dispose deletes.
        /// </summary>
        private readonly string _dbPath = Path.Combine(Path.GetTempPath(), $"rbac_{Guid.NewGuid():N}.db");
        private readonly UserDAL _users = new UserDAL();
        private readonly RoleDAL _roles = new RoleDAL();
        private readonly PermissionDAL _permissions = new PermissionDAL();
        private readonly RolePermissionDAL _rolePermissions = new RolePermissionDAL();
        private readonly UserRoleDAL _userRoles = new UserRoleDAL();
        private readonly UserService _userService;
        private readonly PermissionService _permissionService;

        public RBACTests()
        {
            // DBPath is static and set first, so every DAL and Store call in this test opens this
            // test's file.
            RBACDataBase.DBPath = _dbPath;
            _userService = new UserService(_users, _userRoles, _roles);
            // PermissionService receives _userService, and its checks follow the login made
            // through it.
            _permissionService = new PermissionService(_permissions, _rolePermissions, _userRoles, _userService, new EventAggregator());
        }

        public void Dispose() => File.Delete(_dbPath);

        /// <summary>Reads or writes the store itself (nothing in this version stores a user or looks a
        /// role or permission up by name).</summary>
        private static T Store<T>(Func<SQLite.SQLiteConnection, T> run)
        {
            // Each call opens and disposes its own connection, so run must finish its query before
            // returning.
            using (var db = RBACDataBase.Open())
                return run(db);
        }

        private int AddPermission(string code, int type, int parent = 0)
        {
            _permissions.Insert(new Permission { PermissionCode = code, PermissionName = code, PermissionType = type, ParentPermissionId = parent });
            // The generated id is read back by code; each code is added once per test, so First
            // finds the row just inserted.
            return Store(db => db.Table<Permission>().First(p => p.PermissionCode == code).PermissionId);
        }

        /// <summary>A stored user "op" (password "pw") in role "Operator" granted the given codes.</summary>
        private void AddOperator(params int[] permissionIds)
        {
            // The role is looked up again by name after insert to get its generated RoleId.
            _roles.Insert(new Role { RoleName = "Operator", RoleLevel = 4, IsActive = true });
            var role = Store(db => db.Table<Role>().First(r => r.RoleName == "Operator"));
            _rolePermissions.AssignPermissions(role.RoleId, permissionIds.ToList());
            // The stored password is the lowercase hex SHA-256 of the UTF-8 text, the form Login
            // must match for "pw" to succeed.
            var hash = Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes("pw"))).ToLowerInvariant();
            // The user is inserted directly through the connection, then found by username through
            // UserDAL to receive the role.
            Store(db => db.Insert(new User { Username = "op", Password = hash, IsActive = true }));
            _userService.AssignRolesToUser(_users.GetByUsername("op").UserId, new[] { role.RoleId }.ToList());
        }

        [Fact]
        public void LoginWithStoredUserGrantsOnlyItsRolesCodes()
        {
            var edit = AddPermission("device:edit", 2);
            AddPermission("device:delete", 2);
            AddOperator(edit);

            // A wrong password fails and logs no one in, so even the granted code is denied.
            Assert.False(_userService.Login("op", "wrong"));
            Assert.False(_permissionService.HasPermission("device:edit"));

            Assert.True(_userService.Login("op", "pw"));
            Assert.True(_permissionService.HasPermission("device:edit"));
            Assert.False(_permissionService.HasPermission("device:delete"));
            // A successful login also records the role name under "UserRole" in ConfigHelper.
            Assert.Equal("Operator", ConfigHelper.Get("UserRole"));

            _userService.Logout();
            // After Logout the same granted code is denied again.
            Assert.False(_permissionService.HasPermission("device:edit"));
        }

        [Fact]
        public void ElementTypePermissionFollowsTheUsersRoles()
        {
            AddOperator();
            _userService.Login("op", "pw");
            // The element rule is keyed by element type, element name and role name, and it allows
            // the delete button only for Operator.
            PermissionManager.Instance.SetElementPermission(ElementTypeConstants.UI, ElementNameConstants.DELETE_BUTTON, "Operator", true);

            Assert.True(_permissionService.HasPermission(ElementTypeConstants.UI, ElementNameConstants.DELETE_BUTTON));
            Assert.False(_permissionService.HasPermission(ElementTypeConstants.UI, ElementNameConstants.EDIT_BUTTON));
            // Requiring RoleConstants.AdminOrRoot denies the check even though Operator's element
            // rule allows it.
            Assert.False(_permissionService.HasPermission(ElementTypeConstants.UI, ElementNameConstants.DELETE_BUTTON, RoleConstants.AdminOrRoot));
        }

        [Fact]
        public void ElementRuleHidesOrDisablesForAUserWithoutItsCode()
        {
            AddOperator(AddPermission("device:edit", 2));
            _userService.Login("op", "pw");
            var elements = new ElementPermissionDAL();
            // Three rules: delete needs an ungranted code and hides; edit's code is granted;
            // export's code is missing, but its action is Disable.
            elements.Insert(new ElementPermission { ElementKey = "delete", PermissionCode = "device:delete", ActionOnDenied = PermissionAction.Hide });
            elements.Insert(new ElementPermission { ElementKey = "edit", PermissionCode = "device:edit", ActionOnDenied = PermissionAction.Hide });
            elements.Insert(new ElementPermission { ElementKey = "export", PermissionCode = "device:delete", ActionOnDenied = PermissionAction.Disable });
            var service = new ElementPermissionService(elements, _permissionService);

            Assert.False(service.ShouldElementBeVisible("delete") || service.ShouldElementBeEnabled("delete"));
            Assert.True(service.ShouldElementBeVisible("edit") && service.ShouldElementBeEnabled("edit"));
            // A Disable rule keeps the element visible and only takes away enablement.
            Assert.True(service.ShouldElementBeVisible("export"));
            Assert.False(service.ShouldElementBeEnabled("export"));
        }

        [Fact]
        public void RolePermissionsSavedReadBackExportedAndImported()
        {
            var menu = AddPermission("menu:device", 1);
            var edit = AddPermission("device:edit", 2, menu);
            var delete = AddPermission("device:delete", 2, menu);
            AddOperator(menu, edit, delete);
            _userService.Login("op", "pw");
            var vm = new RolePermissionConfigViewModel(new RoleService(_roles, _rolePermissions), _permissionService, _permissions, _rolePermissions, _userService);

            // The selected role's tree has a single top node, the menu permission, and the two
            // device permissions sit under it through ParentPermissionId.
            var menuNode = Assert.Single(vm.SelectedRoleNode.Children);
            var deleteNode = menuNode.Children.Single(n => n.PermissionCode == "device:delete");
            deleteNode.IsChecked = false;
            // Unchecking one of two children leaves the parent checked but indeterminate.
            Assert.True(menuNode.IsChecked && menuNode.IsIndeterminate);
            Assert.True(vm.SavePermissionsCommand.CanExecute(null));
            vm.SavePermissionsCommand.Execute(null);

            var role = Store(db => db.Table<Role>().First(r => r.RoleName == "Operator"));
            // Saving keeps the menu and edit ids and drops delete, and HasPermission for the
            // logged-in user reflects this at once.
            Assert.Equal(new[] { menu, edit }, _rolePermissions.GetPermissionIdsByRoleId(role.RoleId).OrderBy(i => i));
            Assert.False(_permissionService.HasPermission("device:delete"));

            var json = vm.ExportJson();
            // The export writes each code with its checked state as "code": bool.
            Assert.Contains("\"device:delete\": false", json);
            // Flipping delete back to true in the text and importing it rechecks the same
            // deleteNode object, so the import updates the existing tree in place.
            vm.ImportJson(json.Replace("\"device:delete\": false", "\"device:delete\": true"));
            Assert.True(deleteNode.IsChecked);
        }
    }
}
