namespace Interfaces.DeviceRelated
{
    /// <summary>
    /// A device model the console's panels share (MainModule registers one).
    /// </summary>
    public interface IUnit
    {
    }

    /// <summary>
    /// Device query the console's panels share (MainModule registers one).
    /// </summary>
    public interface IDeviceQuery
    {
    }
}

namespace DevOperate
{
    public class Mx_43B_Model : global::Interfaces.DeviceRelated.IUnit
    {
    }

    public class DeviceQuery : global::Interfaces.DeviceRelated.IDeviceQuery
    {
    }
}
