using System.Collections.Generic;

namespace Mconsole.Modules.Fun
{
    /// <summary>
    /// State the console's screens share: the home screen's height and the channel keys of the
    /// current device.
    /// </summary>
    public static class Global
    {
        public static double Height { get; set; }

        public static List<string> keylist { get; set; } = new List<string>();
    }

    public static class DataHandle
    {
        public static int GetListCount(List<string> list) => list?.Count ?? 0;
    }
}
