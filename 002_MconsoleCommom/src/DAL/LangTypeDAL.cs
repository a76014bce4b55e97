using Mconsole.Commom.Models.Database;
using System.Collections.Generic;

namespace Mconsole.Commom.DAL
{
    /// <summary>
    /// Not an IDataAccess implementation, so it cannot be passed where that interface is expected.
    /// </summary>
    public class LangTypeDAL
    {
        /// <summary>
        /// The interface languages (table LangType).
        /// </summary>
        public List<LangType> GetData()
        {
            return BaseDAL.GetData<LangType>(BaseDAL.DataDBName, "LangType");
        }
    }
}
