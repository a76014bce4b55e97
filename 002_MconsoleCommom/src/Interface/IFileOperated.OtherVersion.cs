/*
 * Parameterless import, export and cancel operations for file handling.
 */
namespace Mconsole.Commom.Interface;

public interface IFileOperated
{
	void Import();

	void Export();

	void Cancel();
}
