namespace Mconsole.Commom.Models.Database;
/// <summary>
/// Interface language entry. All three fields, including the id, are strings.
/// </summary>
public class LangType
{
    //
    // 摘要:
    //     语言Id
    public string langid { get; set; }

    //
    // 摘要:
    //     语言名称
    public string tpname { get; set; }

    //
    // 摘要:
    //     语言代码
    public string langcode { get; set; }
}
