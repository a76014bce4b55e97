using System.Collections.Generic;

namespace Mconsole.Commom.Models.Database;

/// <summary>
/// The choices of a parameter row (its ControParam JSON): the base code, the default key and the
/// options.
/// </summary>
public class ControParamModel
{
    public int Control { get; set; }

    public string Default { get; set; }

    public List<ControlSelect> ControlSelects { get; set; } = new List<ControlSelect>();
}

public class ControlSelect
{
    public string Key { get; set; }

    public string Value { get; set; }
}
