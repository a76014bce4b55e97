/*
 * Switches language from a single string argument.
 */
namespace Mconsole.Commom.Interface
{
    public interface ILanguage
    {
        void LanguageSwitching(string lang);
    }
}
