/*
 * Pairs a device's related info with its parameter set as one archived project. Neither value is
 * checked.
 */
namespace DevOperate
{
    /// <summary>
    /// 设备工程，一个工程使用一个设备类。
    /// </summary>
    public class ProJectArchiveModel
    {
        public DevRelatedInfo DevInfo
        {
            get;
            set;
        }

        public DevMess DevParam
        {
            get;
            set;
        }
    }
}
