using System.Text.RegularExpressions;

namespace DevOperate
{
    /// <summary>
    /// Reads a channel's B-gain type and index from its name. A B-gain name holds its type as two
    /// hex digits after "B" and its index after "_" ("B0E_3": type 0x0E, index 3); any other name
    /// has neither (-1).
    /// </summary>
    public static class DevAlgorithm
    {
        static readonly Regex BgainName = new Regex(@"^B(?<type>[0-9A-Fa-f]{2})_(?<idx>\d+)$");

        public static int GetInputBgainTypeFromNameStr(string name)
        {
            Match m = BgainName.Match(name ?? "");
            return m.Success ? System.Convert.ToInt32(m.Groups["type"].Value, 16) : -1;
        }

        public static int GetInputBgainTypeIdxFromNameStr(string name)
        {
            Match m = BgainName.Match(name ?? "");
            return m.Success ? int.Parse(m.Groups["idx"].Value) : -1;
        }
    }
}
