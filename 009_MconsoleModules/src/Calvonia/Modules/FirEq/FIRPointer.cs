using DevOperate;
using System.Collections.Generic;

namespace Calvonia.Modules.ViewModels
{
    /// <summary>
    /// Per channel type, its calibration targets; a target's default preset file may not be
    /// overwritten by a rename.
    /// </summary>
    public static class FIRPointer
    {
        public static List<FIRChannelPointer> cyy { get; } = new List<FIRChannelPointer>();
    }

    public class FIRChannelPointer
    {
        public Enum_Channel_Type PathName { get; set; }
        public List<FIREQTarget> EQTargets { get; set; } = new List<FIREQTarget>();
    }

    public class FIREQTarget
    {
        public int ControlGroupIndex { get; set; }
        public string DefaultPresetFileNameAndPath { get; set; }
    }

    /// <summary>
    /// The device a DevMess describes: in this program the DevMess itself.
    /// </summary>
    public static class ModelConvert
    {
        public static DevMess DevMessToDevice(DevMess dev) => dev;
    }

    /// <summary>
    /// What the dialogs that work on a device are opened with.
    /// </summary>
    public class DevModel
    {
        public DevMess DevMess { get; set; }
    }
}
