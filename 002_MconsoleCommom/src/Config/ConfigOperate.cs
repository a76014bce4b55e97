using Mconsole.Commom.DAL;

namespace Mconsole.Commom.Config
{
    /// <summary>
    /// Entry to the stored configuration that the screens read.
    /// </summary>
    public static class ConfigOperate
    {
        /// <summary>
        /// The theme store.
        /// </summary>
        public static ThemesDAL ThemeOperate()
        {
            return new ThemesDAL();
        }
    }
}
