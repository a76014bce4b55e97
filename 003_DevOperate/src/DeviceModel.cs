/*
 * A plain data holder for one device record. Every member is a public auto-property with no
 * validation or behaviour, so any value a caller assigns is stored exactly as given, including
 * null strings.
 */
namespace DevOperate;

public class DeviceModel
{
    public uint proId { get; set; }

    public uint baseID { get; set; }

    public string devname { get; set; }

    /// <summary>
    /// enable is stored as text, unlike the integer flags VirtualNameEnable, VirtualEnable and
    /// EnableHome, so any check on it has to compare strings.
    /// </summary>
    public string enable { get; set; }

    public string company { get; set; }

    public DevInterface Interface { get; set; }

    public int devtype { get; set; }

    public int netProID { get; set; }

    public string tptext { get; set; }

    public string lbltext { get; set; }

    public int texttype { get; set; }

    public string EnCompQFun { get; set; }

    public int chnParamShared { get; set; }

    public string extension { get; set; }

    public uint FirSample { get; set; }

    public string VirtualName { get; set; }

    public int VirtualNameEnable { get; set; }

    public int VirtualEnable { get; set; }

    public int EnableHome { get; set; }

    public int DataVersion { get; set; }

    public string Type { get; set; }

    public string IsoLanguage { get; set; }

    public string Translation { get; set; }

    public string SimpleType { get; set; }

    public string SimpleTypeEn { get; set; }

    public string SimpleModelNameList { get; set; }

    public string ModelNameList { get; set; }

    public string Model { get; set; }

    public string NotifyParamKey { get; set; }

    public string CmdParamKey { get; set; }

    public string ParamFileKey { get; set; }

    public string ModelParamFiles { get; set; }

    /// <summary>
    /// Nothing here enforces a range or uniqueness for DisplayOrder, so how ties and negative
    /// values are ordered is left to whatever code reads it.
    /// </summary>
    public int DisplayOrder { get; set; }
}
