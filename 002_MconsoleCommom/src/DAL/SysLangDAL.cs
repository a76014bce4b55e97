using System.Collections.Generic;
using System.Linq;
using DevOperate;
namespace Mconsole.Commom.DAL
{
    /// <summary>
    /// Language texts (table SysLang). Not an IDataAccess implementation; its overloads take
    /// strings: the language type and the namespace of the screen the texts belong to.
    /// </summary>
    public class SysLangDAL
    {
        public List<SysLang> GetData()
        {
            return BaseDAL.GetData<SysLang>(BaseDAL.DataDBName, "SysLang");
        }

        /// <summary>
        /// The texts of one language.
        /// </summary>
        public List<SysLang> GetData(string type)
        {
            return GetData().Where(p => p.language_type == type).ToList();
        }

        public List<SysLang> GetData(string type,string nameSpace)
        {
            return GetData(type).Where(p => p.names_pace == nameSpace).ToList();
        }

        /// <summary>
        /// The texts of one namespace in every language.
        /// </summary>
        public List<SysLang> GetTipsData(string nameSpace)
        {
           return GetData().Where(p => p.names_pace == nameSpace).ToList();
        }
    }
}
