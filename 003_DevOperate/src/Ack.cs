using AppHelper.Attributes;

namespace DevOperate
{
    /// <summary>
    /// 所有返回结果{除了响应对应请求的错误类型外, 返回类型都为一个字节; 如错误类型, 假设有M个错误,则错误类型需要M个字节来表示,
    /// 相应的可能出现M个错误的命令的返回结果可能一共会返回 2+M字节}
    /// 0x00=>SPT_ERR_OK              成功执行                           (0 成功)
    /// 0x01=>SPT_ERR_DATA_INVALID    数据无效                           (1 数据无效)
    /// 0x02=>SPT_ERR_NO_SUCH_CMD     报文错误, 没有此命令               (2 报文错误 没有此命令)
    /// 0x03=>SPT_ERR_CMD_TOO_SHORT   命令包长度小于5字节				 (3 命令包长度小于5字节)
    /// 0x04=>SPT_ERR_PACK_TOO_LONG   命令长度超过25个字节				 (4 命令长度超过25个字节)
    /// 0x05=>SPT_ERR_PARAM_COUNT     命令参数错误						 (5 命令参数错误)
    /// 0x06=>SPT_ERR_NO_DATA         请求读取的数据不存在				 (6 请求读取的数据不存在)
    /// </summary>
    public class Ack
    {
        /// <summary>
        /// Read from position 0 of the reply. 0 means success, and 1 to 6 are the error codes
        /// listed above.
        /// </summary>
        [ByteData(0)]
        public uint ErrType { get; set; }
    }
}
