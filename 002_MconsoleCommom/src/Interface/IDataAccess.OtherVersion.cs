/*
 * Read contract returning lists: unfiltered, by object, or by Prism dialog parameters.
 */
using System.Collections.Generic;
using Prism.Services.Dialogs;

namespace Mconsole.Commom.Interface;

public interface IDataAccess<T>
{
	List<T> GetData();

	List<T> GetData(object obj);

	List<T> GetData(IDialogParameters obj);
}
