/*
 * A text row deriving from DatabaseModel. Through these aliases, [Params] resolves to
 * XamlAttribute, which marks key and val with Key and Val.
 */
using ParamsAttribute = AppHelper.Model.XamlAttribute;
using ParamsEnum =AppHelper.Model.XamlTypeEnum;
namespace DevOperate;

public class SysLang : DatabaseModel
{
    public string language_type { get; set; }

    [Params(ParamsEnum.Key)]
    public string key { get; set; }

    [Params(ParamsEnum.Val)]
    public string val { get; set; }

    public string names_pace { get; set; }

    public string remarks { get; set; }
}
