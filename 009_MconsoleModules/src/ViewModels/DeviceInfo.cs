using DevOperate;

namespace Mconsole.Modules.ViewModels
{
    /// <summary>
    /// The devices of a copy: the source (DeviceInfo_1) and, when one is set, a second device
    /// that the source list is compared with (DeviceInfo_2).
    /// </summary>
    public static class DeviceInfo
    {
        public static DevRelatedInfo DeviceInfo_1 { get; set; }
        public static DevRelatedInfo DeviceInfo_2 { get; set; }
    }
}
