/*
 * A plain record of five auto-properties, declared partial so other declarations can extend it.
 */
namespace DevOperate;

public partial class PresentImportDev_DB
{
    public uint proId { get; set; }

    public string importId { get; set; }

    public string company { get; set; }

    public string enable { get; set; }

    public string remark { get; set; }
}
