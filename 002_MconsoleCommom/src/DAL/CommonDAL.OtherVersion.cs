/*
 * Generic class whose only method, GetData, returns null for any argument.
 */
using Mconsole.Commom.Database.Manager;
using System.Collections.Generic;

namespace Mconsole.Commom.DAL
{
    public class CommonDAL<T> where T:new()
    {
        public List<T> GetData(object obj)
        {
            return null;
        }
    }
}
