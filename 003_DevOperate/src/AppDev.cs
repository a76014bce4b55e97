using System.Collections.Concurrent;

namespace DevOperate
{
    /// <summary>
    /// The devices the console has opened, each device's data under its serial number.
    /// </summary>
    public static class AppDev
    {
        public static ConcurrentDictionary<string, DevMess> DeviceInfoList { get; } = new ConcurrentDictionary<string, DevMess>();
    }
}
