/*
 * A plain carrier of two strings; neither property checks or defaults its value.
 */
namespace AppHelper
{
    /// <summary>
    /// Http 请求体：业务数据（json）与请求体版本
    /// </summary>
    public class ParamsFroData
    {
        public string data { get; set; }
        public string bodyVersion { get; set; }
    }
}
