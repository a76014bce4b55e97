using System.Collections.Generic;

namespace Mconsole.Modules.Method
{
    /// <summary>
    /// The console device's parameters by module and parameter address, as the input setting keeps
    /// an input's sensitivity in them: the value shown and the value to send.
    /// </summary>
    public static class EquipIP
    {
        public static List<EquipParam> MconsoleDev { get; } = new List<EquipParam>();
    }

    public class EquipParam
    {
        public int ModuleAddr { get; set; }

        public int ParamAddr { get; set; }

        public string ModuleName { get; set; }

        public float Value { get; set; }

        public float SendValue { get; set; }
    }

    /// <summary>The amplifier's two inputs: their channel names and module addresses.</summary>
    public static class ConstHelper
    {
        public const string Input1 = "Input1";
        public const string Input2 = "Input2";
        public const string INPUT_AMP1 = "1";
        public const string INPUT_AMP2 = "2";
    }
}
