/*
 * Read contract returning lists of T, with no argument, any object, or Prism dialog parameters.
 * IDataExecute adds update, insert and delete, each returning a bool.
 */
using System.Collections.Generic;
using Prism.Services.Dialogs;

namespace Mconsole.Commom.Interface
{
    public interface IDataAccess<T>
    {
        List<T> GetData();
        List<T> GetData(object obj);
        List<T> GetData(IDialogParameters obj);
    }
    public interface IDataExecute<T> : IDataAccess<T>
    {
        bool Updata(object obj);
        bool Insert(object obj);
        bool Delete(object obj);
    }
}
