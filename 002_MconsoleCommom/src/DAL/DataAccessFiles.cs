using Mconsole.Commom.DAL;
using System.IO;

namespace Mconsole.Commom.Interface
{
    /// <summary>
    /// The database file a data access reads (the device list store).
    /// </summary>
    public static class DataAccessFiles
    {
        extension<T>(IDataAccess<T> access)
        {
            public string FilePath => Path.Combine(BaseDAL.DataPath, BaseDAL.DataDBName);
        }
    }
}
