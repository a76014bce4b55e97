namespace Easyconf
{
    /// <summary>
    /// The program's configuration: CustomType names the customer build whose device-ID rules apply
    /// (none when empty).
    /// </summary>
    public static class ConfigUtil
    {
        public static string CustomType { get; set; } = string.Empty;
    }
}
