namespace Mconsole.Commom.ConfigHelper
{
    /// <summary>
    /// The device type whose screen is built: the device code (the device's proid) under which
    /// its function rows are stored.
    /// </summary>
    public static class ConfigInit
    {
        public static int Model { get; set; }
    }
}
