/*
 * Adds Updata, Insert and Delete, each taking object and returning bool.
 */
namespace Mconsole.Commom.Interface;

public interface IDataExecute<T> : IDataAccess<T>
{
	bool Updata(object obj);

	bool Insert(object obj);

	bool Delete(object obj);
}
