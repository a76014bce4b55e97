namespace Mconsole.Commom.Models.Database;
/// <summary>
/// Controller data parameter row. It matches the GPIO model except that it adds ByteSize for
/// address occupancy and spells the deletion flag IsDelete. Code that maps both types must use each
/// spelling.
/// </summary>
public partial class ValdaniaDataModel
{
    //
    // 摘要:
    //     唯一值
    public int proid { get; set; }

    //
    // 摘要:
    //     表格数据Id
    public int index { get; set; }

    //
    // 摘要:
    //     类型
    public string Type { get; set; }

    //
    // 摘要:
    //     数值
    public string Values { get; set; }

    //
    // 摘要:
    //     参数名
    public string Param { get; set; }

    //
    // 摘要:
    //     参数母类
    public string ParamType { get; set; }

    //
    // 摘要:
    //     固定值
    public string FixedVal { get; set; }

    //
    // 摘要:
    //     控件类型
    public string Control { get; set; }

    //
    // 摘要:
    //     遍历范围
    public string valrange { get; set; }

    //
    // 摘要:
    //     默认值
    public string defaultvalue { get; set; }

    //
    // 摘要:
    //     浮点值的步进倍数
    public string Step { get; set; }

    //
    // 摘要:
    //     名称
    public string lang_key { get; set; }

    //
    // 摘要:
    //     地址占用
    public int ByteSize { get; set; }

    //
    // 摘要:
    //     是否删除
    public int IsDelete { get; set; }

    //
    // 摘要:
    //     备注
    public string remarks { get; set; }
}
