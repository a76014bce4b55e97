using System.Collections.Generic;

namespace Mconsole.Modules.Common
{
    /// <summary>
    /// Control tags of the console build, by index: a panel whose tag is "0" is shown.
    /// </summary>
    public static class ModuleTagUtil
    {
        public static List<string> ControlTag { get; } = new List<string>();
    }
}
