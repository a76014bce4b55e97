namespace DevOperate;

public class DeviceModel
{
    public uint proId { get; set; }

    public uint baseID { get; set; }

    public string devname { get; set; }

    /// <summary>
    /// Flags use mixed types: enable is a string, while VirtualNameEnable, VirtualEnable and
    /// EnableHome are ints, so keep each member's type when copying values between them.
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
}
