namespace Mconsole.Modules.ViewModels
{
    /// <summary>
    /// Kind of change applied to a collection, or a read of it from the device.
    /// </summary>
    internal enum Operation
    {
        add = 0,
        update = 1,
        delete = 2,
        clear = 3,
        Read = 4,
    }
}
