/*
 * A generic class whose only method, GetData(object), returns null for any argument.
 */
using System.Collections.Generic;

namespace Mconsole.Commom.DAL
{
    /// <summary>
    /// 用于构造简单的复用类(后续修改操作请创建新的类实现后加以封装)
    /// </summary>
    public class CommonDAL<T> where T : class, new()
    {
        public List<T> GetData(object obj)
        {
            return null;
        }
    }
}
