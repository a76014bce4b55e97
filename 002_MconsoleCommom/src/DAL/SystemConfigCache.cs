/*
 * Customer IDs are set by writing them to Global and then saving them to the config table as
 * key/value rows.
 */
using DevOperate;

namespace Mconsole.Commom.Interface
{
    /// <summary>
    /// The settings a config table keeps in the program's cache as well (customer IDs).
    /// </summary>
    public static class SystemConfigAccess
    {
        /// <summary>
        /// A C# extension block: any IDataExecute&lt;SystemConfig_DB&gt; gains a Config property
        /// that builds a new SystemConfigCache on each read.
        /// </summary>
        extension(IDataExecute<SystemConfig_DB> dal)
        {
            public SystemConfigCache Config => new SystemConfigCache(dal);
        }
    }

    public class SystemConfigCache
    {
        readonly IDataExecute<SystemConfig_DB> _dal;

        public SystemConfigCache(IDataExecute<SystemConfig_DB> dal)
        {
            _dal = dal;
        }

        public void Set_cache_SoftwareCustomerId(string id)
        {
            // Global changes first, so it already holds the new ID even if saving throws.
            Global.SoftwareCustomerID = id;
            Save("SoftwareCustomerId", id);
        }

        public void Set_cache_DeviceCustomerId(string id)
        {
            Global.DevicesCustomerID = id;
            Save("DeviceCustomerId", id);
        }

        void Save(string key, string value)
        {
            var row = new SystemConfig_DB { config_key = key, config_value = value };
            // Tries an update first, and inserts only when Updata returns false.
            if (!_dal.Updata(row))
                _dal.Insert(row);
        }
    }
}
