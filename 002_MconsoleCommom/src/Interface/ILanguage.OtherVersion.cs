/*
 * Single method that takes a language string to switch language.
 */
namespace Mconsole.Commom.Interface;

public interface ILanguage
{
	void LanguageSwitching(string lang);
}
