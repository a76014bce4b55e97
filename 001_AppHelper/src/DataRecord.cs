/*
 * Plain record of one logged entry: date, address, port, timeout, requested patient count,
 * operation, extra info and a result text, all kept as strings. It has no behaviour. Because it
 * has only public get/set properties, reflection-based helpers such as CSVHelper.Export treat each
 * property as a column.
 */
namespace AppHelper
{
    public class DataRecord
    {
        /// <summary>
        /// 日期
        /// </summary>
        public string Date { get; set; }
        /// <summary>
        /// ip地址
        /// </summary>
        public string Address { get; set; }
        /// <summary>
        /// 端口
        /// </summary>
        public string Port { get; set; }
        /// <summary>
        /// 超时时间
        /// </summary>
        public string TimeOut { get; set; }
        /// <summary>
        /// 请求患者数
        /// </summary>
        public string RequestNum { get; set; }
        /// <summary>
        /// 操作
        /// </summary>
        public string Opera { get; set; }
        /// <summary>
        /// 附加信息
        /// </summary>
        public string Info { get; set; }
        /// <summary>
        /// 结果 PASS  Fail
        /// </summary>
        public string Result { get; set; }
    }
}
