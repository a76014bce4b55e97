namespace Mconsole.Commom.Models.Database;

/// <summary>
/// The fields the controller data page reads from a parameter row: its name and value, the
/// function byte it belongs to, its order, its address byte in the frame and how it is edited.
/// </summary>
public partial class ValdaniaDataModel
{
    public string Name { get; set; }

    public string Value { get; set; }

    public int ByType { get; set; }

    public int ConfigLevel { get; set; }

    public byte BitAddress { get; set; }

    public string ControParam { get; set; }

    public int ControlType { get; set; }

    public float Min { get; set; }

    public float Max { get; set; }
}
