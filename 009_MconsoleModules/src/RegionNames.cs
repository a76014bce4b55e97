namespace Mconsole.Modules
{
    /// <summary>
    /// Names of the regions the views declare and the view models navigate.
    /// </summary>
    public static class RegionNames
    {
        public const string UserConfigTableContentRegion = nameof(UserConfigTableContentRegion);
    }
}
