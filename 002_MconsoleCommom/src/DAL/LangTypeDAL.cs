/*
 * Access to language types, where GetData returns null rather than a list.
 */
using Mconsole.Commom.Models.Database;
using System.Collections.Generic;

namespace Mconsole.Commom.DAL
{
    public class LangTypeDAL
    {
        public List<LangType> GetData()
        {
            return null;
        }
    }
}
