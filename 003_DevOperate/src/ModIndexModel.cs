/*
 * A plain property bag that pairs a uint proid with a ushort mdindex, limited to 0 to 65535, plus
 * text fields, with no behaviour.
 */
namespace DevOperate;

public class ModIndexModel
{
    public uint proid { get; set; }

    public ushort mdindex { get; set; }

    public string module { get; set; }

    public string channeltype { get; set; }

    public string channel { get; set; }

    public uint xh { get; set; }

    public string enable { get; set; }

    public int texttype { get; set; }

    public string Key { get; set; }

    public string Path { get; set; }
}
