namespace DevOperate
{
    /// <summary>
    /// 网络模块配置的文本显示
    /// </summary>
    public static class Utils
    {
        /// <summary>
        /// 字节转为连续的两位大写十六进制文本，null 为空串
        /// </summary>
        public static string Bytes2hex(byte[] bytes)
        {
            return bytes == null ? "" : System.BitConverter.ToString(bytes).Replace("-", "");
        }

        /// <summary>
        /// 4字节转为点分IP文本，不足4字节为空串
        /// </summary>
        public static string Bytes2IpStr(byte[] bytes)
        {
            return bytes == null || bytes.Length < 4 ? "" : $"{bytes[0]}.{bytes[1]}.{bytes[2]}.{bytes[3]}";
        }
    }
}

namespace DevOperate
{
    /// <summary>
    /// 协议块(Pro*)的数据块取用
    /// </summary>
    public static class ProBaseExtenders
    {
        /// <summary>
        /// 数据块缺失时以新建的块补上；返回是否缺失
        /// </summary>
        public static bool setData<T>(this ProBase pro, ref T data) where T : new()
        {
            if (data != null)
                return false;
            data = new T();
            return true;
        }
    }
}
