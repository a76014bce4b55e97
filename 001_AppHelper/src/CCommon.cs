/*
 * Static helpers for the application. They locate serial ports through WMI, format bytes as hex,
 * and convert between strings and fixed-size byte or char buffers. Others read XML into a
 * DataTable, binary-search sorted keys, save an object as JSON, copy DataRows, parse key:value
 * lists and drain a concurrent queue. Apart from the public presetUseCN flag, the methods share no
 * state and each works only on its arguments.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Web;
using System.Data;
using System.Drawing.Imaging;
using System.Security.Cryptography;
using System.Runtime.InteropServices;
using System.Management;
using Newtonsoft.Json;
using System.Collections.Concurrent;
using System.IO.Ports;
using System.Runtime.CompilerServices;
using System.Globalization;

namespace AppHelper
{
    public class CCommon
    {
        public static bool presetUseCN;

        /// <summary>
        /// Returns the WMI Name of each device of one fixed ClassGuid whose Name contains a current
        /// port name. Matching is by substring and per port, so with ports COM1 and COM10 present,
        /// a device named with COM10 is added twice.
        /// </summary>
        public static List<string> FindUsbComPort()
        {
            // 存储找到的符合条件的设备  
            List<String> comPorts = new List<string>();

            // 查询  
            string queryStringComPorts = $"SELECT ClassGuid,CompatibleIDs,Description,DEVPKEY_Device_FriendlyName,DEVPKEY_Device_Driver,DeviceID,DriverDate,DriverDesc,DriverVersion,LocationInfo," +
                $"Name,PNPDeviceID ,Status,ConfigManagerErrorCode FROM Win32_PnPEntity WHERE ClassGuid = '{{4d36e978-e325-11ce-bfc1-08002be10318}}'";

            //以下过滤当前已存在的串口标号，匹配的避免重复
            var portNamesList = SerialPort.GetPortNames().ToList();
            var portNamesEliminateList = new List<string>();
            // Collects each current port name once, so matching devices are looked up by port.
            foreach (var entry in portNamesList)
            {
                if (!portNamesEliminateList.Contains(entry))
                {
                    portNamesEliminateList.Add(entry);
                }
            }

            var query = ManagementObjectHelper.Query(queryStringComPorts);
            List<string> comportlist = new List<string>();
            // 遍历所有设备   
            foreach (var t in query)
            {
                for (int i2 = 0; i2 < portNamesEliminateList.Count; ++i2)
                {
                    if (t["Name"].ToString().Contains(portNamesEliminateList[i2]))
                    {
                        comportlist.Add(t["Name"].ToString());
                    }
                }

            }
            return comportlist;
        }

        #region 把byte是否转换成hex串的字符  return一定大写  
        /// <summary>
        /// Uppercase hex of the first min(len, b.Length) bytes with no separators, so {0x0A, 0xFF}
        /// with len 5 gives "0AFF". A null array gives an empty string.
        /// </summary>
        public static string ByteToString(byte[] b, int len)
        {
            if (b == null) return "";
            int i;
            var leng = b.Length < len ? b.Length : len;
            StringBuilder str_res = new StringBuilder(leng * 2);
            for (i = 0; i < leng; i++)
            {
                str_res.Append(b[i].ToString("X2"));
            }
            return str_res.ToString();
        }

        /// <summary>
        /// Lowercase twin of the method above, so the same bytes give "0aff".
        /// </summary>
        public static string ByteToStringToLower(byte[] b, int len)
        {
            if (b == null) return "";
            int i;
            var leng = b.Length < len ? b.Length : len;
            StringBuilder str_res = new StringBuilder(leng * 2);
            for (i = 0; i < leng; i++)
            {
                str_res.Append(b[i].ToString("x2"));
            }
            return str_res.ToString();
        }
        /// <summary>
        /// len is not clamped here, so a len above b.Length throws IndexOutOfRangeException.
        /// </summary>
        public static string ByteArrToStr(byte[] b, int len)
        {
            StringBuilder str_res = new StringBuilder(len * 2);
            for (int i = 0; i < len; i++)
            {
                str_res.Append(b[i].ToString("X2"));
            }
            return str_res.ToString();
        }
        /// <summary>
        /// BitConverter.ToString yields "0A-FF", which becomes "0A FF". A null array, or any
        /// exception, returns null.
        /// </summary>
        public static string ByteToString(byte[] bytes)
        {
            try
            {
                if (bytes == null) return null;
                return BitConverter.ToString(bytes).Replace("-", " ");
            }
            catch (Exception)
            {
                return null;
            }
        }

        #endregion
        #region 把string[]转成byte[]数组，根据需要按16位16进制来转换  
        public static byte[] ArrStringToArrByte(String[] arr, bool isHex)
        {
            byte[] res;
            // An empty array returns null, as do hex tokens that fail the check below.
            if (arr.Length > 0)
            {
                if (isHex)
                {
                    res = new byte[arr.Length];
                    for (int i = 0; i < arr.Length; i++)
                    {
                        int num;
                        NumberStyles style = NumberStyles.HexNumber;
                        // TryParse rejects non-hex tokens and the whole array returns null. Values
                        // outside 0-255 are also rejected with null. A "0x"
                        // prefix is not accepted.
                        if (!Int32.TryParse(arr[i], style, null, out num) || num < 0 || num > 255)
                            return null;

                        res[i] = Convert.ToByte(Convert.ToInt32(arr[i], 16));
                    }
                }
                else
                {
                    // In the decimal branch, "12" becomes 12, while "256" or "ab" throw from
                    // Convert.ToByte instead of returning null.
                    res = new byte[arr.Length];
                    for (int i = 0; i < arr.Length; i++)
                    {
                        res[i] = Convert.ToByte(arr[i]);
                    }
                }
                return res;
            }
            return null;
        }
        #endregion

        #region 转换数据结构
        /// <summary>
        /// 将字符串转换为固定长度的Byte数组
        /// </summary>
        /// <param name="input">要转换的字符串</param>
        /// <param name="fixedLength">固定的长度</param>
        /// <returns>转换后的Byte数组</returns>
        public static byte[] ConvertStringToFixedByteArray(string input, int fixedLength)
        {
            // 如果输入为空，直接返回一个全零的固定长度Byte数组  
            if (string.IsNullOrEmpty(input))
            {
                return new byte[fixedLength];
            }

            // 使用UTF8Encoding进行字符串到字节的转换  
            byte[] byteArray = Encoding.UTF8.GetBytes(input);

            // 如果转换后的字节数组长度小于固定长度，则用零填充  
            if (byteArray.Length < fixedLength)
            {
                byte[] paddedArray = new byte[fixedLength];
                Array.Copy(byteArray, paddedArray, byteArray.Length);
                return paddedArray;
            }
            // 如果转换后的字节数组长度大于固定长度，则截取前固定长度的字节  
            else if (byteArray.Length > fixedLength)
            {
                // Truncation counts bytes, not characters, so a multi-byte UTF-8 character at the
                // cut is split. "中" is 3 bytes, and with fixedLength 2 only its first 2 bytes are
                // kept.
                byte[] trimmedArray = new byte[fixedLength];
                Array.Copy(byteArray, trimmedArray, fixedLength);
                return trimmedArray;
            }
            // 如果长度正好等于固定长度，则直接返回  
            else
            {
                // The encoder's own array is returned when it is exactly fixedLength long.
                return byteArray;
            }
        }

        //将单片char数组转换成ASCII码字符串
        public static string ConvertFixedByteArrayToAsciiString(byte[] byteArray)
        {
            // 预分配足够长度的StringBuilder以避免频繁的内存重新分配  
            var sb = new StringBuilder(byteArray.Length);
            // 遍历字节数组，检查是否有0x00作为分隔符  
            for (int i = 0; i < byteArray.Length; i++)
            {
                // Each byte becomes the char with the same code, so this is not UTF-8 decoding.
                // Only a zero followed by two more zeros ends the text, and lone or paired zeros
                // are kept as '\0'. So {0x41,0,0x42,0,0,0} gives "A\0B", and {0x41,0,0} gives
                // "A\0\0", because the check needs i + 2 to lie inside the array.
                byte b = byteArray[i];

                // 如果可以看到0x00且满足终止条件（连续三个0x00）  
                if (b == 0x00 &&
                    i + 2 < byteArray.Length &&
                    byteArray[i + 1] == 0x00 &&
                    byteArray[i + 2] == 0x00)
                {
                    // 已经遇到了终止条件，跳出循环  
                    break;
                }

                // 将字节转换为字符，并添加到StringBuilder中  
                sb.Append((char)b);
            }
            // 转换为字符串  
            string asciiString = sb.ToString();

            return asciiString;
        }

        //将单片byte数组转换为uint
        public static uint[] ConvertByteArrayToUInt32Array(byte[] byteArray)
        {
            // Produces Length / 4 values, drops any trailing bytes and uses machine byte order. 10
            // bytes give 2 values, read from offsets 0 and 4.
            var sb = new uint[byteArray.Length / 4];
            for (int i = 0; i < sb.Length; i++)
            {
                sb[i] = BitConverter.ToUInt32(byteArray, i * 4);
            }

            return sb;
        }
        /// <summary>
        /// BlockCopy copies raw memory, so the bytes follow the machine's byte order, and 3 values
        /// give 12 bytes.
        /// </summary>
        public static byte[] UintArrayToByteArray(uint[] uintArray)
        {
            // 创建一个byte数组  
            byte[] byteArray = new byte[uintArray.Length * sizeof(uint)];

            // 使用Buffer.BlockCopy将uint数组中的数据复制到byte数组中  
            Buffer.BlockCopy(uintArray, 0, byteArray, 0, byteArray.Length);

            return byteArray;
        }
        /// <summary>
        /// Returns the full UTF-8 encoding of str with no padding or trimming.
        /// </summary>
        public static byte[] StrUTF8ToByte(string str, int length = 64)
        {
            byte[] bufRes;
            return bufRes = Encoding.UTF8.GetBytes(str);
        }

        /// <summary>
        /// StreamReader checks for a byte order mark and drops it, so a leading UTF-8 BOM does not
        /// appear in the result. A null array makes the MemoryStream constructor throw
        /// ArgumentNullException, which is written to the console and rethrown.
        /// </summary>
        public static string ByteUTF8ToStr(byte[] byteArray)
        {
            try
            {
                // 将字节数组转换为字节流  
                using (MemoryStream stream = new MemoryStream(byteArray))
                {
                    // 使用using语句确保StreamReader在使用后被关闭  
                    using (StreamReader reader = new StreamReader(stream, Encoding.UTF8))
                    {
                        // 读取并返回流中的所有文本  
                        return reader.ReadToEnd();
                    }
                }
            }
            catch (ArgumentNullException e)
            {
                // 检查byteArray是否为null  
                Console.WriteLine($"捕获到ArgumentNullException: {e.Message}");
                throw; // 重新抛出异常，因为通常这种情况下不应该继续执行  
            }
            catch (Exception e)
            {
                // 捕获其他未预期的异常  
                Console.WriteLine($"捕获到异常: {e.Message}");
                throw; // 重新抛出异常  
            }
        }
        #endregion
        /// <summary>
        /// DTD processing is prohibited and XmlResolver is null, so no external references are
        /// resolved. ReadXml infers tables from the elements, and the first table is returned, or
        /// null when none was inferred.
        /// </summary>
        public static DataTable XmlStrToDt(string xmlString)
        {
            byte[] temByte = System.Text.Encoding.UTF8.GetBytes(xmlString);
            DataSet ds = new DataSet();
            using (MemoryStream stream = new MemoryStream(temByte))
            {
                stream.Position = 0;
                using (XmlReader reader = XmlReader.Create(stream, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
                {
                    ds.ReadXml(reader);
                }
            }
            if (ds.Tables.Count < 1)
                return null;
            DataTable dt = ds.Tables[0];
            return dt;
        }
        /// <summary>
        /// Strips every "0x" in each entry and writes the shortened text back into the caller's
        /// array before parsing it as hex, so "0x1F" becomes "1F" and then 31.
        /// </summary>
        public static uint[] ToUInt32Array(String[] Content)
        {
            List<uint> list = new List<uint>();
            for (int i = 0; i < Content.Length; i++)
            {
                if (Content[i].Contains("0x"))
                {
                    Content[i] = Content[i].Replace("0x", "");
                }
                list.Add(Convert.ToUInt32(Content[i], 16));
            }
            return list.ToArray();
        }
        #region 查找数据表的_Key匹配行
        /// <param name="array">一维数组 FneOptionBriefCoefficient</param>
        /// <param name="targetNum">被追寻的值</param>
        public static int binarysearchKey(uint[] array, int targetNum)
        {
            // Expects the array sorted ascending. targetNum is compared with the uint values after
            // both widen to long, so a negative target never matches. Example: [1,3,5,7] and 5:
            // mid 1 holds 3, so min becomes 2; mid 2 holds 5, and 2 is returned. A value that is
            // not present returns -1.
            int min = 0;
            int max = array.Length - 1;//数组的最大索引  

            int foundIndex = -1;
            //循环  
            while (min <= max)
            {
                int midIndex = (min + max) / 2;
                //命中  
                if (targetNum == array[midIndex])
                {
                    foundIndex = midIndex;
                    break;

                }
                //比较  
                if (targetNum < array[midIndex])
                {
                    //在左边  
                    max = midIndex - 1;

                }
                if (targetNum > array[midIndex])
                {
                    //在右边  
                    min = midIndex + 1;

                }

            }

            return foundIndex;
        }//binarySearch()结束  
        #endregion
        /// <summary>
        /// Writes the JSON to a file named ".json" inside app_Startup_Path, replacing any earlier
        /// one. Reference loops are skipped instead of throwing, and any exception, a write failure
        /// included, yields false.
        /// </summary>
        public static bool SaveSystemSet(string app_Startup_Path, object obj)
        {
            try
            {
                String objJson = JsonConvert.SerializeObject(obj, new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore });
                File.WriteAllText(app_Startup_Path + "/.json", objJson, Encoding.GetEncoding("UTF-8"));
                return true;

            }
            catch (Exception ex)
            {
                return false;
            }

        }

        /// <summary>
        /// Both rows must belong to the same DataTable instance, compared with Equals. Every column
        /// is then copied by index.
        /// </summary>
        public static void MergeDataRow(ref DataRow dr, DataRow sourceRow)
        {
            if (dr.Table.Equals(sourceRow.Table) == false)
            {
                throw new ArgumentException("Column Collection Must be Same");
            }
            for (int i = 0; i < dr.Table.Columns.Count; i++)
            {
                dr[i] = sourceRow[i];
            }
        }

        /// <summary>
        /// Parses "a:1,b:2" into a:1 and b:2, then returns the pairs inverted as "1"→"a" and
        /// "2"→"b". Items without exactly one colon are skipped, and a repeated key keeps its last
        /// value. Two keys with the same value make Add throw ArgumentException.
        /// </summary>
        public static Dictionary<string, string> GetChnFixeds(string fixedval)
        {
            Char splitChar = ','; // 使用逗号作为分割符  
            string[] sArray = fixedval.Split(splitChar); // 分割字符串并存储到数组中  

            Dictionary<string, string> keyValuePairs = new Dictionary<string, string>();
            foreach (string item in sArray)
            {
                string[] parts = item.Split(':');
                if (parts.Length == 2)
                {
                    keyValuePairs[parts[0]] = parts[1];
                }
            }
            Dictionary<string, string> keyValuePairs2 = new Dictionary<string, string>();
            foreach (var item in keyValuePairs)
            {
                keyValuePairs2.Add(item.Value, item.Key);
            }
            return keyValuePairs2;
        }
        public static void CleanConcurrentQueue<T>(ConcurrentQueue<T> queue)
        {
            lock (queue) // 潜在的死锁风险，如果其他地方在持有 queue 锁的时候也试图访问被锁定的资源  
            {
                // The lock only excludes other code that locks the same queue object. The
                // ConcurrentQueue does its own synchronization for each TryDequeue.
                while (!queue.IsEmpty)
                {
                    queue.TryDequeue(out var _);  // 直接丢弃出队的元素  
                }
            }
        }
        /// <summary>
        /// 获取调用方法名称
        /// 如果有dll，和exe名称名称不一致会获取异常， 只能手动在窗体中定义
        /// </summary>
        /// <returns></returns>
        public static string GetStackTraceModelName()
        {
            string methodName = "";
            try
            {
                // Returns this fixed string; no stack trace is inspected.
                methodName = "WELLETO.SSDEQ.View.SSDEQMainView";
            }
            catch
            {
                methodName = "";
            }

            return methodName;
        }

        /// <summary>
        /// The new array is zero-filled, so every slot after str stays '\0'; "AB" with charLength 5
        /// gives A, B and three zeros. A str longer than charLength throws
        /// IndexOutOfRangeException, and a str exactly charLength long has no terminating zero.
        /// </summary>
        public static char[] Str2ASCII(string str, int charLength)
        {
            // 初始化结果数组
            char[] charAscii = new char[charLength];

            // 用循环和索引来复制字符



            for (int i = 0; i < str.Length; i++)
            {

                charAscii[i] = str[i];

            }

            // 跳出循环后，检查是否还有空间用于填充  
            if (charLength > str.Length + 1)
            {
                // 计算剩余的空间  
                int remainingSpace = charLength - (str.Length + 1);
                // 从0开始重置索引，准备用0x00填充  
                for (int i = 0; i < Math.Min(remainingSpace, charLength); i++)
                {
                    charAscii[str.Length + 1 + i] = (char)0x00;
                }

            }

            return charAscii;
        }
        public static string ASCII2Str(char[] charAscii)
        {
            // 定义缓冲区，确保长度是4的倍数
            int bufferSize = 4 * ((charAscii.Length + 3) / 4);
            // The buffer length is rounded up to a multiple of 4, so 5 chars give 8 bytes, with
            // the extra ones zero. Each char keeps only its low 8 bits. The check below reads the
            // last element, so an empty array throws there.
            var buffer = new byte[bufferSize];

            // 复制数据至缓冲区
            for (int i = 0; i < charAscii.Length; i++)
            {
                buffer[i] = (byte)charAscii[i];
            }

            // 确保缓冲区中正确的结尾
            if ((int)charAscii[charAscii.Length - 1] == 0)
            {
                for (int i = charAscii.Length; i < bufferSize; i++)
                {
                    buffer[i] = 0x00;
                }
            }

            Encoding encoding = Encoding.UTF8; // 使用UTF8而不是ASCII（因为.NET默认将非ASCII转换为UTF8）  

            string str = encoding.GetString(buffer);
            // The UTF-8 text is cut at its first '\0', which drops the padding and anything after
            // an embedded zero.
            var comIndex = str.IndexOf(((char)0x00).ToString());

            return comIndex < 0 ? str : str.Substring(0, comIndex);
        }

    }
}
