namespace Mconsole.Commom.Models.Database;
/// <summary>
/// Parameter row for general-purpose I/O. Every value-like field, including range, default and
/// step, is held as a string, so callers parse them according to Type. isDelete is an int flag
/// rather than a bool.
/// </summary>
public partial class GPIOParamModel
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
    //     是否删除
    public int isDelete { get; set; }

    //
    // 摘要:
    //     控件类型
    public string Control { get; set; }

    //
    // 摘要:
    //     数据类型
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
    //     在循环体外的赋值参数
    public string Side { get; set; }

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
    //     备注
    public string remarks { get; set; }
}
