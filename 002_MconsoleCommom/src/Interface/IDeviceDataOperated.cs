using Mconsole.Commom.Communication;

namespace Mconsole.Commom.Interface
{
    /// <summary>
    /// Reads a device's parameters back after a preset changed them.
    /// </summary>
    public interface IDeviceDataOperated<T>
    {
        T ReDeviceParam(string key, ReadMark readMark);
    }

    /// <summary>
    /// Marks the screen items a preset changed and restores their default colour.
    /// </summary>
    public interface IResetItemColor<T>
    {
        void SetChangeColor(string key, byte presetNo);

        void ResetDefaultRefreshColor(string key, byte presetNo);
    }

    /// <summary>
    /// Takes the lock state of the screen items from a preset and unlocks them.
    /// </summary>
    public interface IResetItemLock<T>
    {
        void SetIndexLockInfo(string key, byte presetNo);

        void UnLockFromIndex(string key, byte presetNo);
    }
}
