namespace Mconsole.Modules.ViewModels
{
    /// <summary>
    /// Patterns the input dialogs check text with.
    /// </summary>
    public static class RegularHelper
    {
        /// <summary>Matches a character that is neither a letter nor a digit (not allowed in a password).</summary>
        public const string commonWord = "[^0-9A-Za-z]";
    }
}
