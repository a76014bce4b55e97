/*
 * Runs a WQL query and copies every result into a list before the searcher is disposed; the result
 * objects themselves are left to the caller.
 */
using System.Collections.Generic;
using System.Management;

namespace AppHelper
{
    /// <summary>
    /// WMI 查询
    /// </summary>
    public static class ManagementObjectHelper
    {
        public static List<ManagementBaseObject> Query(string wql)
        {
            var list = new List<ManagementBaseObject>();
            using (var searcher = new ManagementObjectSearcher(wql))
            {
                foreach (var item in searcher.Get())
                    list.Add(item);
            }
            return list;
        }
    }
}
