using System.IO.Ports;
using AppHelper;
using AppHelper.Attributes;

namespace DevOperate
{
    /// <summary>
    /// 设备连接
    /// </summary>
    public class ConnInfo
    {
        /// <summary>
        /// 联接标识
        /// </summary>
        public string MainGuid { get; private set; }

        /// <summary>
        /// 联接名称
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// 实例化
        /// </summary>
        /// <param name="guid"></param>
        /// <param name="name"></param>
        public ConnInfo(string guid, string name)
        {
            // Guid and name are fixed here; the private setters leave no later way to change them.
            MainGuid = guid;
            Name = name;
        }
    }

}
