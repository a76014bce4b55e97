namespace Mconsole.Commom.Models.Database;
/// <summary>
/// The names the GPIO dialog reads a GPIO parameter row by: the GPIO it belongs to (index) and its
/// settings as JSON (Values);
/// neither is a column of its own.
/// </summary>
public partial class GPIOParamModel
{
    [SQLite.Ignore]
    public int GPIONO { get => index; set => index = value; }

    [SQLite.Ignore]
    public string GPIOParameter { get => Values; set => Values = value; }
}
