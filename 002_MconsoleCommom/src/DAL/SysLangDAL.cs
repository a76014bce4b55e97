/*
 * Four lookups for SysLang rows: unfiltered, by type, by type and namespace, and tips by
 * namespace; every one returns null whatever arguments it gets.
 */
using System.Collections.Generic;
using System.Linq;
using DevOperate;
namespace Mconsole.Commom.DAL
{
    public class SysLangDAL
    {
        public List<SysLang> GetData()
        {
            return null ;
        }

        public List<SysLang> GetData(string type)
        {
            return null;
        }

        public List<SysLang> GetData(string type,string nameSpace)
        {
            return null;
        }

        public List<SysLang> GetTipsData(string nameSpace)
        {
           return null;
        }
    }
}
