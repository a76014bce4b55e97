/*
 * Backs a Prism dialog that shows, for each role with RoleLevel 4 or above, a checkbox tree of the
 * permissions that role holds, and writes edits to the selected role back through the
 * role-permission data layer. Loading reads roles, all role-permission links and all permissions,
 * nests each role's permissions by parent id, and hooks every permission node's IsChecked change.
 * A click then pushes the node's state down to its descendants and recomputes checked and
 * half-checked states bottom-up across all trees. Save compares the selected role's non-category
 * nodes with freshly read links, removes and then adds links, and refreshes the current user's
 * roles and permissions when anything changed. Export writes the selected role's states, keyed by
 * permission code, to a JSON file, and import applies such a file by code to every loaded role.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;
using Calvonia.RBAC.Events;
using Calvonia.RBAC.Helpers;
using Mconsole.RBAC.Interface;
using Mconsole.RBAC.Models;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using Prism.Services.Dialogs;

namespace Calvonia.RBAC.ViewModels
{
    /// <summary>
    /// 角色权限配置对话框视图模型
    /// 负责角色权限的查看和编辑
    /// </summary>
    public class RolePermissionConfigViewModel : BindableBase, IDialogAware
    {
        /// <summary>
        /// Roles are read through _roleService, links are read, added and removed through
        /// _rolePermissionDAL, and the full permission list comes from _permissionDAL;
        /// _permissionService and _userService are used only in SavePermissions, for name lookups
        /// and the refresh after a change.
        /// </summary>
        private readonly IRoleService _roleService;
        private readonly IPermissionService _permissionService;
        private readonly IPermissionDAL _permissionDAL;
        private readonly IRolePermissionDAL _rolePermissionDAL;
        private readonly IUserService _userService;
        
        /// <summary>
        /// Holds one node per role that passes the level filter; LoadRoles clears and refills this
        /// same instance instead of assigning a new collection, so the view's binding to it stays
        /// attached.
        /// </summary>
        private ObservableCollection<RoleTreeNode> _roleTreeNodes;
        /// <summary>
        /// Save, export, expand, collapse, check-all and uncheck-all act on this node only, while
        /// import and the bottom-up state pass walk every role in RoleTreeNodes.
        /// </summary>
        private RoleTreeNode _selectedRoleNode;
        /// <summary>
        /// True only while LoadRoles or SavePermissions runs; both reset it in a finally block, so
        /// a failure cannot leave it set.
        /// </summary>
        private bool _isBusy;
        /// <summary>
        /// Every load, save, import and export reports its outcome or exception message here; a
        /// cancelled file dialog leaves it unchanged.
        /// </summary>
        private string _statusMessage;

        /// <summary>
        /// 角色权限树
        /// </summary>
        public ObservableCollection<RoleTreeNode> RoleTreeNodes
        {
            get { return _roleTreeNodes; }
            set { SetProperty(ref _roleTreeNodes, value); }
        }

        /// <summary>
        /// 当前选中的角色节点
        /// </summary>
        public RoleTreeNode SelectedRoleNode
        {
            get { return _selectedRoleNode; }
            set { SetProperty(ref _selectedRoleNode, value); }
        }

        /// <summary>
        /// 当前选中的角色名
        /// </summary>
        public string SelectedRole => SelectedRoleNode?.Role.RoleName;

        /// <summary>
        /// 是否正在处理
        /// </summary>
        public bool IsBusy
        {
            get { return _isBusy; }
            set { SetProperty(ref _isBusy, value); }
        }

        /// <summary>
        /// 状态消息
        /// </summary>
        public string StatusMessage
        {
            get { return _statusMessage; }
            set { SetProperty(ref _statusMessage, value); }
        }

        /// <summary>
        /// 加载角色命令
        /// </summary>
        public ICommand LoadRolesCommand { get; }

        /// <summary>
        /// 保存权限命令
        /// </summary>
        public ICommand SavePermissionsCommand { get; }

        /// <summary>
        /// 展开所有节点命令
        /// </summary>
        public ICommand ExpandAllCommand { get; }

        /// <summary>
        /// 折叠所有节点命令
        /// </summary>
        public ICommand CollapseAllCommand { get; }

        /// <summary>
        /// 全选命令
        /// </summary>
        public ICommand CheckAllCommand { get; }

        /// <summary>
        /// 全不选命令
        /// </summary>
        public ICommand UncheckAllCommand { get; }

        /// <summary>
        /// 导入权限命令
        /// </summary>
        public ICommand ImportPermissionsCommand { get; }

        /// <summary>
        /// 导出权限命令
        /// </summary>
        public ICommand ExportPermissionsCommand { get; }

        /// <summary>
        /// 构造函数
        /// </summary>
        public RolePermissionConfigViewModel(
            IRoleService roleService,
            IPermissionService permissionService,
            IPermissionDAL permissionDAL,
            IRolePermissionDAL rolePermissionDAL,
            IUserService userService)
        {
            _roleService = roleService;
            _permissionService = permissionService;
            _permissionDAL = permissionDAL;
            _rolePermissionDAL = rolePermissionDAL;
            _userService = userService;

            // 初始化命令
            LoadRolesCommand = new DelegateCommand(LoadRoles);
            // Save is enabled once a role is selected; observing StatusMessage as well makes the
            // command re-check CanSavePermissions each time an operation reports a result.
            SavePermissionsCommand = new DelegateCommand(SavePermissions, CanSavePermissions)
                .ObservesProperty(() => SelectedRoleNode)
                .ObservesProperty(() => StatusMessage);
            ExpandAllCommand = new DelegateCommand(ExpandAll, () => SelectedRoleNode != null)
                .ObservesProperty(() => SelectedRoleNode);
            CollapseAllCommand = new DelegateCommand(CollapseAll, () => SelectedRoleNode != null)
                .ObservesProperty(() => SelectedRoleNode);
            CheckAllCommand = new DelegateCommand(CheckAll, () => SelectedRoleNode != null)
                .ObservesProperty(() => SelectedRoleNode);
            UncheckAllCommand = new DelegateCommand(UncheckAll, () => SelectedRoleNode != null)
                .ObservesProperty(() => SelectedRoleNode);
            // Import has no guard because ImportJson walks all loaded roles; with an empty
            // RoleTreeNodes it only sets the status message.
            ImportPermissionsCommand = new DelegateCommand(ImportPermissions);
            ExportPermissionsCommand = new DelegateCommand(ExportPermissions, () => SelectedRoleNode != null)
                .ObservesProperty(() => SelectedRoleNode);

            // 初始化集合
            RoleTreeNodes = new ObservableCollection<RoleTreeNode>();

            // 加载角色
            LoadRoles();
        }

        /// <summary>
        /// 加载角色及权限
        /// </summary>
        private void LoadRoles()
        {
            try
            {
                IsBusy = true;
                StatusMessage = "正在加载角色权限...";

                // 获取所有角色
                var roles = _roleService.GetAllRoles(false);

                // 过滤角色（根据当前用户角色级别）
                var maxUserLevel = 4; // 用户最大创建角色级别
                
                // Keeps only roles whose RoleLevel is 4 or more; with levels 1 to 5 stored, only
                // the level 4 and level 5 roles appear in the dialog, and the rest can be neither
                // seen nor edited here.
                roles = roles.Where(r => r.RoleLevel >= maxUserLevel).ToList();

                // 获取角色权限关系
                var rolePermissions = _rolePermissionDAL.GetRolePermissions();

                // 获取所有权限
                var allPermissions = _permissionDAL.GetAllPermissions();
                // Indexes every permission by PermissionId for the lookups in BuildPermissionTree;
                // ToDictionary throws on a repeated id, which aborts the load, and the catch below
                // reports it.
                var allPermissionsDict = allPermissions.ToDictionary(p => p.PermissionId);

                // 清空并重新构建角色权限树
                RoleTreeNodes.Clear();

                // Each role gets its own node instances, so a permission held by two roles appears
                // as two independent checkboxes.
                foreach (var role in roles)
                {
                    var roleNode = new RoleTreeNode(role);
                    
                    // 构建权限树
                    BuildPermissionTree(roleNode, rolePermissions, allPermissionsDict);
                    
                    RoleTreeNodes.Add(roleNode);
                }

                // 如果有角色，默认选中第一个
                if (RoleTreeNodes.Count > 0)
                {
                    // Because the old nodes were cleared, this replaces any earlier selection with
                    // a new node object, which re-evaluates every command that observes
                    // SelectedRoleNode; when no role passes the filter, the selection is left as
                    // it was.
                    SelectedRoleNode = RoleTreeNodes[0];
                }

                // Counts only the roles that passed the level filter, not all roles read.
                StatusMessage = $"已加载 {RoleTreeNodes.Count} 个角色";
            }
            catch (Exception ex)
            {
                // An exception after the Clear leaves RoleTreeNodes holding only the roles built
                // before the failure.
                StatusMessage = $"加载角色权限菜单失败：{ex.Message}";
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// 构建角色权限树
        /// </summary>
        private void BuildPermissionTree(RoleTreeNode roleNode, List<RolePermission> rolePermissions, Dictionary<int, Permission> allPermissionsDict)
        {
            // 获取当前角色的权限
            var ownedPermissions = rolePermissions.Where(rp => rp.RoleId == roleNode.Role.RoleId)
                                              .Select(rp => allPermissionsDict[rp.PermissionId])
                                              .ToList();

            // 构建层次化树结构
            BuildHierarchicalPermissionTree(roleNode, ownedPermissions, rolePermissions, allPermissionsDict);
        }

        /// <summary>
        /// 构建层次化权限树（支持多级菜单）
        /// </summary>
        private void BuildHierarchicalPermissionTree(RoleTreeNode roleNode, List<Permission> ownedPermissions, List<RolePermission> rolePermissions, Dictionary<int, Permission> allPermissionsDict)
        {
            // 获取所有顶级权限（父权限不在已拥有的权限中）
            var topLevelPermissions = ownedPermissions.Where(p => !ownedPermissions.Any(op => op.PermissionId == p.ParentPermissionId)).ToList();

            // 为每个顶级权限创建节点
            foreach (var permission in topLevelPermissions)
            {
                // A permission counts as top-level when none of the role's own permissions is its
                // parent, so a permission whose parent the role lacks becomes a root. For example,
                // with owned ids 10 (parent 1) and 11 (parent 10) but not 1, node 10 is a root and
                // 11 nests under it. Permissions the role does not hold get no node at all.
                var permissionNode = CreatePermissionTreeNode(permission, rolePermissions);
                
                // 递归添加子节点
                AddChildNodes(permissionNode, permission.PermissionId, ownedPermissions, rolePermissions);
                
                // Each node is attached after its whole subtree is built, and roots keep the order
                // in which ownedPermissions lists them.
                roleNode.Children.Add(permissionNode);
            }
        }

        /// <summary>
        /// 递归添加子节点
        /// </summary>
        private void AddChildNodes(PermissionTreeNode parentNode, int parentPermissionId, List<Permission> ownedPermissions, List<RolePermission> rolePermissions)
        {
            // 获取当前父权限的所有子权限
            var childPermissions = ownedPermissions.Where(p => p.ParentPermissionId == parentPermissionId).ToList();

            // 为每个子权限创建节点
            foreach (var childPermission in childPermissions)
            {
                // Recursion follows ParentPermissionId through owned permissions only. Owned
                // permissions that form a parent cycle, including one that is its own parent,
                // never qualify as roots, so they are never reached and never shown.
                var childNode = CreatePermissionTreeNode(childPermission, rolePermissions);
                
                // 递归添加孙节点和更深层次的子节点
                AddChildNodes(childNode, childPermission.PermissionId, ownedPermissions, rolePermissions);
                
                parentNode.Children.Add(childNode);
            }
        }

        /// <summary>
        /// 创建权限树节点
        /// </summary>
        private PermissionTreeNode CreatePermissionTreeNode(Permission permission, List<RolePermission> rolePermissions)
        {
            // 检查角色是否拥有该权限
            bool isChecked = rolePermissions.Any(rp => rp.PermissionId == permission.PermissionId);

            // 根据PermissionTypes判断节点类型
            // MENU(1) / BUTTON(2) / API(3) / FILE(4)
            // 菜单类型和API类型作为分类节点，按钮和文件作为权限节点
            bool isCategory = permission.PermissionType == 1 || permission.PermissionType == 3;

            // 创建节点
            var permissionNode = new PermissionTreeNode(permission.PermissionName, isChecked, isCategory)
            {
                PermissionId = permission.PermissionId,
                PermissionCode = permission.PermissionCode
            };

            // 订阅复选框状态变化
            SubscribeToNodeChanges(permissionNode);

            // Every permission passed in comes from this role's own links, so the Any check always
            // finds a match and every node starts checked. The subscription is attached after the
            // constructor sets IsChecked, so building the tree fires no cascades.
            return permissionNode;
        }

        /// <summary>
        /// 订阅节点状态变化
        /// </summary>
        private void SubscribeToNodeChanges(PermissionTreeNode node)
        {
            // The handler is attached to every node, not only category nodes, and the lambda keeps
            // a reference to this view model for as long as the node lives.
            node.PropertyChanged += (s, e) =>
            {
                // IsIndeterminate and IsExpanded changes are ignored, so only checkbox toggles
                // start the push-down and the upward recompute.
                if (e.PropertyName == nameof(PermissionTreeNode.IsChecked))
                {
                    // 更新分类节点状态
                    UpdateCategoryNodeState(s as PermissionTreeNode);
                }
            };
        }

        /// <summary>
        /// 更新分类节点状态
        /// </summary>
        private void UpdateCategoryNodeState(PermissionTreeNode categoryNode)
        {
            // The changes made here raise the same handler again; the flag stops them from
            // cascading further.
            if (categoryNode == null || _updatingNodeState)
                return;

            _updatingNodeState = true;
            // For a node without children the push-down touches nothing and only the upward pass
            // has an effect; for a node with children, the whole subtree is first forced to the
            // node's value and its half-checked marks are cleared.
            try
            {
                // 子节点跟随父节点
                SetAllNodesChecked(categoryNode.Children, categoryNode.IsChecked);
                // 父节点按子节点汇总：有子节点选中即选中，部分选中为半选
                foreach (var roleNode in RoleTreeNodes)
                {
                    // The upward pass covers every role's tree, not only the tree that holds the
                    // clicked node. The flag is still set during it, so parents whose IsChecked
                    // changes here do not push their new state down onto their children.
                    UpdateParentNodeStates(roleNode.Children);
                }
            }
            finally
            {
                // Cleared in finally so that an exception during the update cannot leave every
                // later click ignored.
                _updatingNodeState = false;
            }
        }

        /// <summary>
        /// Shared by the handlers of all nodes in all role trees; while it is true, an IsChecked
        /// change is stored on the node but is neither pushed down nor summed upward.
        /// </summary>
        private bool _updatingNodeState;

        /// <summary>
        /// 按子节点状态更新父节点（自下而上）
        /// </summary>
        private void UpdateParentNodeStates(ObservableCollection<PermissionTreeNode> nodes)
        {
            // Post-order: each child's subtree is summarized before the parent reads it, so a
            // change deep in the tree reaches the top in one pass. Nodes without children keep
            // whatever state they have.
            foreach (var node in nodes.Where(n => n.Children.Count > 0))
            {
                UpdateParentNodeStates(node.Children);
                int checkedCount = node.Children.Count(c => c.IsChecked);
                // A parent is checked as soon as any child is, and a parent whose children are all
                // unchecked becomes unchecked itself. For example, with three children and one
                // checked, checkedCount is 1, so IsChecked becomes true and IsIndeterminate
                // becomes true because 1 is below 3.
                node.IsChecked = checkedCount > 0;
                // A half-checked child makes its parent half-checked too, even when every child is
                // checked.
                node.IsIndeterminate = node.Children.Any(c => c.IsIndeterminate) || (checkedCount > 0 && checkedCount < node.Children.Count);
            }
        }

        /// <summary>
        /// 是否可以保存权限
        /// </summary>
        private bool CanSavePermissions()
        {
            return SelectedRoleNode != null;
        }

        /// <summary>
        /// 导出权限配置
        /// </summary>
        private void ExportPermissions()
        {
            try
            {
                // The JSON is built before the dialog opens, so ExportTime is taken at that
                // moment; a cancelled dialog discards the JSON without touching StatusMessage.
                var json = ExportJson();

                // 保存文件
                var saveFileDialog = new Microsoft.Win32.SaveFileDialog
                {
                    Filter = "JSON Files|*.json",
                    DefaultExt = "json",
                    FileName = $"{SelectedRoleNode.Role.RoleName}_权限配置_{DateTime.Now:yyyyMMdd}.json"
                };

                // ShowDialog returns a nullable bool, and only an explicit true writes the file;
                // File.WriteAllText replaces any existing file at the chosen path.
                if (saveFileDialog.ShowDialog() == true)
                {
                    File.WriteAllText(saveFileDialog.FileName, json);
                    StatusMessage = $"权限配置已成功导出到 {saveFileDialog.FileName}";
                }
            }
            catch (Exception ex)
            {
                StatusMessage = $"导出权限配置失败：{ex.Message}";
            }
        }

        /// <summary>
        /// 当前角色的权限配置序列化为JSON
        /// </summary>
        internal string ExportJson()
        {
            // 导出当前角色的权限配置
            var permissionStates = new Dictionary<string, bool>();
            // Requires SelectedRoleNode to be set, which the export command's guard ensures. Only
            // the selected role's states are taken, keyed by PermissionCode rather than id, so the
            // file can be matched against other roles' trees.
            CollectPermissionStatesByCode(SelectedRoleNode.Children, permissionStates);

            // 序列化为JSON并保存
            var exportData = new RolePermissionConfigExport
            {
                Version = 1,
                ExportTime = DateTime.Now,
                Permissions = permissionStates
            };
            // Version is fixed at 1 and ExportTime uses local time; ImportJson reads only
            // Permissions and ignores both.
            return JsonHelper.Serialize(exportData);
        }

        /// <summary>
        /// 导入权限配置
        /// </summary>
        private void ImportPermissions()
        {
            try
            {
                // 显示文件选择对话框
                var openFileDialog = new Microsoft.Win32.OpenFileDialog
                {
                    Filter = "JSON Files|*.json",
                    DefaultExt = "json"
                };

                // Any exception from reading the file or from ImportJson is caught below and only
                // sets the status message.
                if (openFileDialog.ShowDialog() == true)
                {
                    // 读取文件内容
                    ImportJson(File.ReadAllText(openFileDialog.FileName));
                }
            }
            catch (Exception ex)
            {
                StatusMessage = $"导入权限配置失败：{ex.Message}";
            }
        }

        /// <summary>
        /// 按权限代码把JSON中的权限状态应用到各角色的权限树
        /// </summary>
        internal void ImportJson(string json)
        {
            var exportData = JsonHelper.Deserialize<RolePermissionConfigExport>(json);

            // When deserialization yields null or a result without a Permissions dictionary,
            // nothing changes, not even StatusMessage.
            if (exportData != null && exportData.Permissions != null)
            {
                // 递归更新每个角色的权限（按权限代码匹配）
                foreach (var roleNode in RoleTreeNodes)
                {
                    // 构建权限代码到节点的映射
                    var permissionNodes = new Dictionary<string, PermissionTreeNode>();
                    // The file is applied to every loaded role, not only the selected one. Each
                    // role's map is rebuilt from that role's own nodes, and when a code repeats,
                    // the last node visited depth-first is the one kept.
                    CollectPermissionNodesByCode(roleNode.Children, permissionNodes);

                    // 更新权限状态
                    foreach (var permissionCode in exportData.Permissions.Keys)
                    {
                        if (permissionNodes.ContainsKey(permissionCode))
                        {
                            // Each assignment that flips IsChecked fires the node's handler, which
                            // pushes the value onto the node's descendants and re-sums the
                            // parents. Depending on key order, a later parent code can therefore
                            // overwrite a descendant that an earlier code set. Codes missing from
                            // a role's tree are skipped without notice.
                            permissionNodes[permissionCode].IsChecked = exportData.Permissions[permissionCode];
                        }
                    }
                }

                // The count is the number of entries in the file, not the number of nodes matched:
                // a file with five codes of which three exist still reports five. Imported states
                // stay only in the tree until SavePermissions writes the selected role.
                StatusMessage = $"权限配置已成功导入，共更新 {exportData.Permissions.Count} 个权限";
            }
        }

        /// <summary>
        /// 保存权限
        /// </summary>
        private void SavePermissions()
        {
            try
            {
                IsBusy = true;
                StatusMessage = "正在保存权限配置...";

                // 收集权限状态（按权限ID映射）
                var permissionStates = new Dictionary<int, bool>();
                // Only the selected role is written, even when an import changed the checkboxes of
                // other roles; nodes without a PermissionId are never collected, so they are never
                // added or removed.
                CollectPermissionStates(SelectedRoleNode.Children, permissionStates);

                // 获取角色当前权限
                var rolePermissions = _rolePermissionDAL.GetRolePermissions();
                // Links are read again from the data layer instead of reusing the load-time
                // snapshot, so the comparison is made against what is stored at this moment.
                var currentPermissions = rolePermissions.Where(rp => rp.RoleId == SelectedRoleNode.Role.RoleId)
                                                     .Select(rp => rp.PermissionId).ToList();

                // 需要添加的权限
                var permissionsToAdd = permissionStates.Where(ps => ps.Value && !currentPermissions.Contains(ps.Key))
                                                     .Select(ps => new RolePermission
                                                     {
                                                         RoleId = SelectedRoleNode.Role.RoleId,
                                                         PermissionId = ps.Key
                                                     }).ToList();

                // 需要删除的权限
                // Category permissions are not in permissionStates and stay assigned.
                var permissionsToRemove = currentPermissions.Where(cp => permissionStates.ContainsKey(cp) && !permissionStates[cp])
                                                            .ToList();

                // 执行保存
                foreach (var permission in permissionsToRemove)
                {
                    // Example: with stored ids {5, 6, 7} and tree states 5 unchecked, 6 checked
                    // and 8 checked, 5 is removed, 8 is added, 6 is left alone, and 7, which has
                    // no node, is kept. Each removal re-reads all links to find the row id for
                    // this role and permission.
                    var rolePermission= _rolePermissionDAL.GetRolePermissions().FirstOrDefault(rp => rp.RoleId == SelectedRoleNode.Role.RoleId && rp.PermissionId == permission);

                    // Removals run before additions. An exception part way through skips the
                    // remaining calls and goes to the catch, and nothing here undoes the calls
                    // that already succeeded.
                    _rolePermissionDAL.RemoveRolePermission(rolePermission.RolePermissionId);
                }

                // 分配新权限
                foreach (var permission in permissionsToAdd)
                {
                    // The RolePermission objects built above carry only the role id and the
                    // permission id, and only those two values are passed on.
                    _rolePermissionDAL.AssignPermissionToRole(permission.RoleId, permission.PermissionId);
                }

                // 收集权限变更数据
                var changes = new List<PermissionChange>();
                foreach (var permission in permissionsToAdd)
                {
                    // Each changed permission is looked up for its name and code; a null result
                    // falls back to the placeholder name and an empty code.
                    var permissionInfo = _permissionService.GetPermissionById(permission.PermissionId);
                    changes.Add(new PermissionChange
                    {
                        IsAdded = true,
                        PermissionId = permission.PermissionId,
                        PermissionName = permissionInfo?.PermissionName ?? "未知权限",
                        PermissionCode = permissionInfo?.PermissionCode ?? "",
                        RoleId = permission.RoleId
                    });
                }
                foreach (var permissionId in permissionsToRemove)
                {
                    var permissionInfo = _permissionService.GetPermissionById(permissionId);
                    changes.Add(new PermissionChange
                    {
                        IsAdded = false,
                        PermissionId = permissionId,
                        PermissionName = permissionInfo?.PermissionName ?? "未知权限",
                        PermissionCode = permissionInfo?.PermissionCode ?? "",
                        RoleId = SelectedRoleNode.Role.RoleId
                    });
                }
                
                // 汇总所有权限变更后执行一次性全局刷新
                if (changes.Count > 0)
                {
                    // 执行一次性全局刷新
                    _userService.RefreshCurrentUserRoles();
                    // Both refreshes run once, and only when at least one link was added or
                    // removed; a save with no differences skips them and still reports that it
                    // saved.
                    _permissionService.RefreshCurrentUserPermissions();
                }

                // The tree is not rebuilt after saving, so nodes keep their edited states, and a
                // later save compares them again with the stored links.
                StatusMessage = "权限配置已保存";
            }
            catch (Exception ex)
            {
                StatusMessage = $"保存权限配置失败：{ex.Message}";
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// 收集权限状态（按权限ID映射）
        /// </summary>
        private void CollectPermissionStates(ObservableCollection<PermissionTreeNode> nodes, Dictionary<int, bool> permissionStates)
        {
            foreach (var node in nodes)
            {
                // 只处理权限节点，不处理分类节点
                if (!node.IsCategory && node.PermissionId.HasValue)
                {
                    // When two nodes share an id, the one visited later overwrites the earlier
                    // entry, so the last node visited decides that id's state.
                    permissionStates[node.PermissionId.Value] = node.IsChecked;
                }

                // 递归处理子节点
                if (node.Children.Count > 0)
                {
                    // The children of category nodes are still visited, so permissions nested
                    // under a category are collected.
                    CollectPermissionStates(node.Children, permissionStates);
                }
            }
        }

        /// <summary>
        /// 收集权限状态（按权限代码映射）
        /// 用于导出和导入权限配置
        /// </summary>
        private void CollectPermissionStatesByCode(ObservableCollection<PermissionTreeNode> nodes, Dictionary<string, bool> permissionStates)
        {
            foreach (var node in nodes)
            {
                // 只处理权限节点，不处理分类节点
                if (!node.IsCategory && !string.IsNullOrEmpty(node.PermissionCode))
                {
                    // Nodes without a code are skipped even when they have an id, so they never
                    // appear in an export; a repeated code keeps the state of the last node
                    // visited.
                    permissionStates[node.PermissionCode] = node.IsChecked;
                }

                // 递归处理子节点
                if (node.Children.Count > 0)
                {
                    CollectPermissionStatesByCode(node.Children, permissionStates);
                }
            }
        }

        /// <summary>
        /// 收集权限节点（按权限代码映射）
        /// 用于导入权限配置
        /// </summary>
        private void CollectPermissionNodesByCode(ObservableCollection<PermissionTreeNode> nodes, Dictionary<string, PermissionTreeNode> permissionNodes)
        {
            foreach (var node in nodes)
            {
                // 只处理权限节点，不处理分类节点
                if (!node.IsCategory && !string.IsNullOrEmpty(node.PermissionCode))
                {
                    // Maps each code to the node itself, so that ImportJson's assignment goes
                    // through IsChecked and fires the node's handler.
                    permissionNodes[node.PermissionCode] = node;
                }

                // 递归处理子节点
                if (node.Children.Count > 0)
                {
                    CollectPermissionNodesByCode(node.Children, permissionNodes);
                }
            }
        }

        /// <summary>
        /// 展开所有节点
        /// </summary>
        private void ExpandAll()
        {
            if (SelectedRoleNode != null)
            {
                // Only permission nodes are expanded; the role node's own IsExpanded is not
                // changed.
                SetAllNodesExpanded(SelectedRoleNode.Children, true);
            }
        }

        /// <summary>
        /// 折叠所有节点
        /// </summary>
        private void CollapseAll()
        {
            if (SelectedRoleNode != null)
            {
                SetAllNodesExpanded(SelectedRoleNode.Children, false);
            }
        }

        /// <summary>
        /// 递归设置所有节点展开状态
        /// </summary>
        private void SetAllNodesExpanded(ObservableCollection<PermissionTreeNode> nodes, bool isExpanded)
        {
            foreach (var node in nodes)
            {
                // Setting IsExpanded does not match the handler's IsChecked filter, so expanding
                // or collapsing never changes checkbox states.
                node.IsExpanded = isExpanded;
                if (node.Children.Count > 0)
                {
                    SetAllNodesExpanded(node.Children, isExpanded);
                }
            }
        }

        /// <summary>
        /// 全选所有权限
        /// </summary>
        private void CheckAll()
        {
            if (SelectedRoleNode != null)
            {
                // The first top-level node that changes fires its handler, which pushes the value
                // down that subtree and re-sums every role tree. The recursion that follows mostly
                // meets nodes already at the target value, and SetProperty raises no event for an
                // unchanged value.
                SetAllNodesChecked(SelectedRoleNode.Children, true);
            }
        }

        /// <summary>
        /// 全不选所有权限
        /// </summary>
        private void UncheckAll()
        {
            if (SelectedRoleNode != null)
            {
                // Unchecking everything and then saving removes every non-category link the role
                // holds that has a node in the tree.
                SetAllNodesChecked(SelectedRoleNode.Children, false);
            }
        }

        /// <summary>
        /// 递归设置所有节点复选框状态
        /// 包括父节点和子节点的复选框状态同步更新
        /// </summary>
        private void SetAllNodesChecked(ObservableCollection<PermissionTreeNode> nodes, bool isChecked)
        {
            foreach (var node in nodes)
            {
                node.IsChecked = isChecked;
                node.IsIndeterminate = false;
                if (node.Children.Count > 0)
                {
                    SetAllNodesChecked(node.Children, isChecked);
                }
            }
        }

        /// <summary>
        /// Dialog的标题
        /// </summary>
        public string Title => "角色权限配置";

        /// <summary>
        /// 请求关闭对话框事件
        /// </summary>
        public event Action<IDialogResult> RequestClose;

        /// <summary>
        /// 判断对话框是否可以关闭
        /// </summary>
        /// <returns>是否可以关闭</returns>
        public bool CanCloseDialog()
        {
            // Closing is never blocked, even with unsaved edits; the next OnDialogOpened reloads
            // the tree, so such edits do not carry over.
            return true;
        }

        /// <summary>
        /// 对话框关闭时调用
        /// </summary>
        public void OnDialogClosed()
        {
        }

        /// <summary>
        /// 对话框打开时调用
        /// </summary>
        /// <param name="parameters">对话框参数</param>
        public void OnDialogOpened(IDialogParameters parameters)
        {
            // Each opening shows the roles and permissions as they are stored now.
            LoadRoles();
        }
    }

    /// <summary>
    /// 角色树节点视图模型
    /// 用于层级权限树的角色节点
    /// </summary>
    public class RoleTreeNode : BindableBase
    {
        /// <summary>
        /// Only bound by the view; ExpandAll and CollapseAll change the permission nodes, not this
        /// flag.
        /// </summary>
        private bool _isExpanded;
        private ObservableCollection<PermissionTreeNode> _children;

        /// <summary>
        /// 角色
        /// </summary>
        public Role Role { get; }

        /// <summary>
        /// 角色显示名称
        /// </summary>
        public string DisplayName => Role.RoleName;

        /// <summary>
        /// 是否展开
        /// </summary>
        public bool IsExpanded
        {
            get => _isExpanded;
            set => SetProperty(ref _isExpanded, value);
        }

        /// <summary>
        /// 子权限节点
        /// </summary>
        public ObservableCollection<PermissionTreeNode> Children
        {
            get => _children;
            // A replacement collection is accepted, but nodes placed in it without going through
            // CreatePermissionTreeNode have no IsChecked handler and do not cascade.
            set => SetProperty(ref _children, value);
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public RoleTreeNode(Role role)
        {
            // DisplayName and the view model read Role.RoleName and Role.RoleId without a null
            // check.
            Role = role;
            Children = new ObservableCollection<PermissionTreeNode>();
        }
    }

    /// <summary>
    /// 权限树节点视图模型
    /// 用于层级权限树的权限节点
    /// </summary>
    public class PermissionTreeNode : BindableBase
    {
        /// <summary>
        /// Changed only through IsChecked, whose change notification drives the cascade in
        /// RolePermissionConfigViewModel; writing the same value raises nothing.
        /// </summary>
        private bool _isChecked;
        /// <summary>
        /// Set by the upward pass and cleared by SetAllNodesChecked; it is independent of
        /// IsChecked, so a node can be checked and half-checked at the same time.
        /// </summary>
        private bool _isIndeterminate;
        private bool _isExpanded;
        private ObservableCollection<PermissionTreeNode> _children;

        /// <summary>
        /// 权限ID
        /// </summary>
        public int? PermissionId { get; set; }

        /// <summary>
        /// 权限代码
        /// </summary>
        public string PermissionCode { get; set; }

        /// <summary>
        /// 权限显示名称
        /// </summary>
        public string DisplayName { get; }

        /// <summary>
        /// 是否为权限分类节点
        /// </summary>
        public bool IsCategory { get; }

        /// <summary>
        /// 是否选中
        /// </summary>
        public bool IsChecked
        {
            get => _isChecked;
            set => SetProperty(ref _isChecked, value);
        }

        /// <summary>
        /// 是否为半选状态
        /// </summary>
        public bool IsIndeterminate
        {
            get => _isIndeterminate;
            set => SetProperty(ref _isIndeterminate, value);
        }

        /// <summary>
        /// 是否展开
        /// </summary>
        public bool IsExpanded
        {
            get => _isExpanded;
            set => SetProperty(ref _isExpanded, value);
        }

        /// <summary>
        /// 子权限节点
        /// </summary>
        public ObservableCollection<PermissionTreeNode> Children
        {
            get => _children;
            set => SetProperty(ref _children, value);
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public PermissionTreeNode(string displayName, bool isChecked = false, bool isCategory = false)
        {
            DisplayName = displayName;
            // Goes through the property setter, but no handler can be attached yet, so the initial
            // value starts no cascade.
            IsChecked = isChecked;
            IsCategory = isCategory;
            Children = new ObservableCollection<PermissionTreeNode>();
        }
    }
}
