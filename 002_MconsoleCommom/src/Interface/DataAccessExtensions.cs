using System.Collections.Generic;

namespace Mconsole.Commom.Interface
{
    /// <summary>
    /// All the rows a data access holds, as the GPIO dialog reads them.
    /// </summary>
    public static class DataAccessExtensions
    {
        extension<T>(IDataAccess<T> access)
        {
            public List<T> DataAccesser => access.GetData();
        }
    }
}
