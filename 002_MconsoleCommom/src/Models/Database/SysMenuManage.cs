using System.Collections.Generic;

namespace Mconsole.Commom.Models.Database;

/// <summary>
/// Navigation menu node forming a tree through parent_id and SubMenus. The parent id and the sort
/// index are strings, so sorting by index compares text, not numbers. SubMenus is not initialised
/// here and stays null until it is assigned.
/// </summary>
public class SysMenuManage : DatabaseModel
{

    //
    // 摘要:
    //     导航栏名称
    public string menu_name { get; set; }

    //
    // 摘要:
    //     标题名
    public string title { get; set; }

    //
    // 摘要:
    //     命名空间
    public string name_space { get; set; }

    //
    // 摘要:
    //     图片key
    public string icon_key { get; set; }

    //
    // 摘要:
    //     lang_key
    public string lang_key { get; set; }

    //
    // 摘要:
    //     绑定事件路径
    public string event_path { get; set; }

    //
    // 摘要:
    //     父类节点Id
    public string parent_id { get; set; }

    //
    // 摘要:
    //     排序Id
    public string index { get; set; }

    //
    // 摘要:
    //     自动捕获导航栏点击的方式
    public string isEnable_type { get; set; }

    //
    // 摘要:
    //     备注
    public string remarks { get; set; }

    //
    // 摘要:
    //     子集菜单
    public List<SysMenuManage> SubMenus { get; set; }
}
