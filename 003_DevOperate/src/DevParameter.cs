using System;
using System.Collections.Generic;

namespace DevOperate
{
    /// <summary>
    /// 设备参数
    /// </summary>
    public class DevParameter
    {
        /// <summary>
        /// 唯一标识id
        /// </summary>
        public string Guid { get; set; } = null;
        public DevMess DevMess { get; set; }

        /// <summary>
        /// 时候KeyValue键值对处理，有的话优先KeyVaule 否则 Dict
        /// </summary>
        public KeyValuePair<string, object> KeyValue { get; set; }
        /// <summary>
        /// KeyValue is a struct, so when it is never set it holds a null key and a null value
        /// rather than being null. Dict stays null until assigned.
        /// </summary>
        public Dictionary<string, object> Dict { get; set; }
    }
}
