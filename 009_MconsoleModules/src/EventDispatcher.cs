using System;

namespace Mconsole.Modules
{
    /// <summary>
    /// One handler each for a change of the input totals, the output totals and the plug-ins; the
    /// screen showing them sets it, whoever makes the change calls it.
    /// </summary>
    public static class EventDispatcher
    {
        public static Action TotalInModel_Action { get; set; }
        public static Action TotalOutModel_Action { get; set; }
        public static Action PluginChanged_Actiion { get; set; }
    }
}
