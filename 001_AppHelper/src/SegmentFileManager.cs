/*
 * Appends framed records to one binary file and reads them back in order. Each record is an 8-byte
 * timestamp from DateTime.ToBinary, a type byte, an 8-byte position, a 4-byte data length, the
 * data and a 4-byte byte-sum checksum, which makes 25 bytes of framing plus the data. Strings are
 * encoded with the constructor's encoding, and objects as UTF-8 JSON. The stored position is the
 * file length before the append unless the caller supplies one. Readers scan from the start and
 * drop records whose checksum fails; after certain exceptions they step forward one byte and try
 * again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Newtonsoft.Json;

namespace AppHelper
{
    public class SegmentFileManager
    {
        private readonly string _filePath;
        private readonly Encoding _encoding;

        public SegmentFileManager(string filePath, Encoding encoding = null)
        {
            _filePath = filePath;
            // The default is Encoding.Unicode, which is UTF-16 little-endian, so "ab" becomes 4
            // bytes. ReadSegment decodes with this same encoding.
            _encoding = encoding ?? Encoding.Unicode;

            // Makes sure the parent folder exists so the first append can create the file. A bare
            // file name gives an empty directory name, so no folder is created for it.
            var directory = Path.GetDirectoryName(_filePath);
            if (!string.IsNullOrEmpty(directory)) Directory.CreateDirectory(directory);
        }

        /// <summary>
        /// 清空或创建文件
        /// </summary>
        public void ClearOrCreateFile()
        {
            // FileMode.Create truncates an existing file to 0 bytes or creates a new one; the
            // empty using block only opens and closes the file. ClearFile does the same.
            using (var stream = new FileStream(_filePath, FileMode.Create))
            {
            }
        }

        /// <summary>
        /// 写入字符串数据
        /// </summary>
        /// <param name="data"></param>
        public void WriteString(string data, byte type)
        {
            // Appends one record at the end of the file. Example: an empty file and "ab" in the
            // default encoding give position 0, length 4 and a 29-byte record, so the next append
            // records position 29. A null string makes GetBytes throw before anything is written.
            var bytes = _encoding.GetBytes(data);
            var crc = CalculateCRC(bytes);
            var timestampBytes = BitConverter.GetBytes(DateTime.Now.ToBinary());

            var fileInfo = GetFileInfo();
            // The length is read before the file is opened for appending; if the file grows in
            // between, the stored position no longer matches where the record lands.
            var position = fileInfo.Exists ? fileInfo.Length : 0;
            var positionBytes = BitConverter.GetBytes(position);

            using (var ms = new MemoryStream())
            using (var writer = new BinaryWriter(ms))
            {
                writer.Write(timestampBytes); // 写入时间戳
                writer.Write(type); // 写入类型
                writer.Write(positionBytes); // 写入位置信息
                writer.Write(bytes.Length); // 写入数据长度
                writer.Write(bytes); // 写入数据
                writer.Write(crc); // 写入CRC

                using (var fs = new FileStream(_filePath, FileMode.Append))
                {
                    ms.WriteTo(fs);
                }
            }
        }

        /// <summary>
        /// 从指定位置写入字符串数据
        /// </summary>
        /// <param name="targetPosition"></param>
        /// <param name="data"></param>
        public void WriteString(long targetPosition, string data, byte type)
        {
            // targetPosition is stored only as the record's position field; the record itself
            // still goes at the end of the file. FileMode.Open makes this overload throw
            // FileNotFoundException when the file does not exist yet, unlike the appending
            // overload.
            var bytes = _encoding.GetBytes(data);
            var crc = CalculateCRC(bytes);
            var timestampBytes = BitConverter.GetBytes(DateTime.Now.ToBinary());
            var positionBytes = BitConverter.GetBytes(targetPosition);

            using (var ms = new MemoryStream())
            using (var writer = new BinaryWriter(ms))
            {
                writer.Write(timestampBytes); // 写入时间戳
                writer.Write(type); // 写入类型
                writer.Write(positionBytes); // 写入位置信息
                writer.Write(bytes.Length); // 写入数据长度
                writer.Write(bytes); // 写入数据
                writer.Write(crc); // 写入CRC

                using (var fs = new FileStream(_filePath, FileMode.Open, FileAccess.Write))
                {
                    fs.Seek(0, SeekOrigin.End); // 确保从文件末尾开始写入
                    ms.WriteTo(fs);
                }
            }
        }

        /// <summary>
        /// 写入对象数据
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="obj"></param>
        public void WriteObject<T>(T obj, byte type)
        {
            // 将对象序列化为字节数组
            var bytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(obj));

            // The JSON is always UTF-8, whatever encoding the constructor got, and ReadObjects
            // decodes it the same way; ReadAllSegments would decode it with the constructor's
            // encoding instead.
            var crc = CalculateCRC(bytes);
            var timestampBytes = BitConverter.GetBytes(DateTime.Now.ToBinary());

            var fileInfo = GetFileInfo();
            var position = fileInfo.Exists ? fileInfo.Length : 0;
            var positionBytes = BitConverter.GetBytes(position);

            using (var ms = new MemoryStream())
            using (var writer = new BinaryWriter(ms))
            {
                writer.Write(timestampBytes); // 写入时间戳
                writer.Write(type);
                writer.Write(positionBytes); // 写入位置信息
                writer.Write(bytes.Length); // 写入数据长度
                writer.Write(bytes); // 写入数据
                writer.Write(crc); // 写入CRC

                using (var fs = new FileStream(_filePath, FileMode.Append))
                {
                    ms.WriteTo(fs);
                }
            }
        }

        /// <summary>
        /// 批量写入对象数据
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="objects"></param>
        public void WriteObjects<T>(IEnumerable<T> objects, byte type)
        {
            // Every record in the batch shares one timestamp, taken before the loop. Records are
            // built in memory and written with one call at the end, so an empty sequence adds
            // nothing, and an exception during serialisation adds nothing to the file.
            var timestampBytes = BitConverter.GetBytes(DateTime.Now.ToBinary());

            using (var fs = new FileStream(_filePath, FileMode.Append))
            using (var ms = new MemoryStream())
            using (var writer = new BinaryWriter(ms))
            {
                foreach (var obj in objects)
                {
                    // 将每个对象序列化为字节数组
                    var bytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(obj));

                    var crc = CalculateCRC(bytes);
                    // A stream opened for appending starts at the end, so this value is the file
                    // length plus the bytes already buffered; for example, a 100-byte file and a
                    // 40-byte first record give positions 100 and 140.
                    var position = BitConverter.GetBytes(fs.Position + ms.Length);

                    writer.Write(timestampBytes); // 写入时间戳
                    writer.Write(type); // 写入类型
                    writer.Write(position); // 写入位置信息
                    writer.Write(bytes.Length); // 写入数据长度
                    writer.Write(bytes); // 写入数据
                    writer.Write(crc); // 写入CRC
                }

                ms.WriteTo(fs);
            }
        }

        /// <summary>
        /// 读取所有字符串数据
        /// </summary>
        /// <returns>List of DataSegment</returns>
        public List<DataSegment<string>> ReadAllSegments()
        {
            // A missing file gives an empty list. A checksum failure drops the record, but the
            // stream is already past it. EndOfStreamException from a cut-off tail is an
            // IOException, so reading moves one byte on, and the loop ends once the position
            // reaches the length. Exceptions of any other type leave the method.
            var segments = new List<DataSegment<string>>();

            if (!File.Exists(_filePath)) return segments;

            using (var fs = new FileStream(_filePath, FileMode.Open, FileAccess.Read, FileShare.Read, 8192))
            using (var reader = new BinaryReader(fs))
            {
                while (fs.Position < fs.Length)
                {
                    try
                    {
                        var segment = ReadSegment(reader);
                        if (segment != null)
                            segments.Add(segment);
                    }
                    catch (IOException)
                    {
                        if (!TryRecover(reader)) break;
                    }
                    catch (OutOfMemoryException)
                    {
                        // 跳过过大的段并继续读取
                        var oversizedSegmentLength = reader.ReadInt32();
                        reader.BaseStream.Seek(oversizedSegmentLength, SeekOrigin.Current);
                        continue;
                    }
                }
            }

            return segments;
        }

        /// <summary>
        /// 读取单个字符串数据段
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        private DataSegment<string> ReadSegment(BinaryReader reader)
        {
            // 读取时间戳
            var timestamp = DateTime.FromBinary(reader.ReadInt64());

            // 读取类型
            var type = reader.ReadByte();

            // 读取位置信息
            var position = reader.ReadInt64();

            // 读取数据长度
            var length = reader.ReadInt32();

            // 读取数据
            var bytes = reader.ReadBytes(length);

            // 读取CRC
            var crc = reader.ReadUInt32();

            // 验证CRC
            if (CalculateCRC(bytes) != crc) return null;

            // This point is reached only when the byte sum matches. A mismatch returns null after
            // every field, including the checksum, has been consumed, so the caller continues at
            // the next record. A truncated tail makes ReadBytes return fewer bytes, and the
            // checksum read then throws EndOfStreamException.
            return new DataSegment<string>
            {
                Type = type,
                Data = _encoding.GetString(bytes),
                Timestamp = timestamp,
                Position = position
            };
        }

        /// <summary>
        /// 读取指定类型的对象数据段
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public List<T> ReadObjects<T>(byte expectedType)
        {
            // Records of every type are read and checked in turn, but only those whose type byte
            // equals expectedType are deserialised. A missing file gives an empty list.
            var objects = new List<T>();

            if (!File.Exists(_filePath)) return objects;

            using (var fs = new FileStream(_filePath, FileMode.Open, FileAccess.Read, FileShare.Read, 8192))
            using (var reader = new BinaryReader(fs))
            {
                while (reader.BaseStream.Position < fs.Length)
                {
                    try
                    {
                        // 读取时间戳
                        reader.ReadBytes(8);

                        // 读取类型
                        var type = reader.ReadByte();

                        // 读取位置信息
                        reader.ReadBytes(8);

                        // 读取数据长度
                        var length = reader.ReadInt32();

                        // 读取数据
                        var bytes = reader.ReadBytes(length);

                        // 读取CRC
                        var crc = reader.ReadUInt32();

                        // 验证CRC
                        if (CalculateCRC(bytes) != crc)
                        {
                            // 校验失败，尝试恢复
                            // On a checksum mismatch the stream is already past the whole record,
                            // so reading goes on from the next record.
                            continue;
                        }

                        // 如果类型匹配，反序列化数据
                        if (type == expectedType)
                        {
                            // Malformed JSON or a mismatched type throws here, and the final catch
                            // skips the record, since the stream is already past it.
                            var dataObject = JsonConvert.DeserializeObject<T>(Encoding.UTF8.GetString(bytes));
                            objects.Add(dataObject);
                        }
                    }
                    catch (IOException)
                    {
                        if (!TryRecover(reader)) break;
                    }
                    catch (OutOfMemoryException)
                    {
                        // 跳过过大的段并继续读取
                        var oversizedSegmentLength = reader.ReadInt32();
                        reader.BaseStream.Seek(oversizedSegmentLength, SeekOrigin.Current);
                        continue;
                    }
                    catch (Exception)
                    {
                        // 跳过无效数据
                        continue;
                    }
                }
            }

            return objects;
        }

        /// <summary>
        /// 流式读取文件中的段落。
        /// </summary>
        /// <returns>IEnumerable DataSegment</returns>
        public IEnumerable<DataSegment<string>> ReadSegmentsStreaming()
        {
            // This is an iterator, so the file is opened only when enumeration starts and closed
            // when enumeration ends or the enumerator is disposed. A missing file throws
            // FileNotFoundException at that point rather than giving an empty sequence. Any
            // exception while reading a record moves one byte on and retries.
            using (var fs = new FileStream(_filePath, FileMode.Open, FileAccess.Read, FileShare.Read, 8192))
            using (var reader = new BinaryReader(fs))
            {
                while (fs.Position < fs.Length)
                {
                    DataSegment<string> segment = null;
                    try
                    {
                        segment = ReadSegment(reader);
                    }
                    catch (Exception)
                    {
                        if (!TryRecover(reader)) break;
                    }

                    if (segment != null)
                        yield return segment;
                }
            }
        }

        /// <summary>
        /// 读取指定位置的对象数据
        /// </summary>
        /// <param name="targetPosition"></param>
        /// <returns></returns>
        public DataSegment<string> ReadSegmentsForPosition(long targetPosition)
        {
            // Scans from the start and returns the first record whose stored position equals
            // targetPosition. Records written with the positioned overload can share a position,
            // and the earliest one wins. A missing file throws FileNotFoundException.
            using (var fs = new FileStream(_filePath, FileMode.Open, FileAccess.Read, FileShare.Read, 8192))
            using (var reader = new BinaryReader(fs))
            {
                while (fs.Position < fs.Length)
                {
                    try
                    {
                        // 读取段落并检查位置
                        var segment = ReadSegment(reader);
                        if (segment != null && segment.Position == targetPosition) return segment; // 找到目标段落
                    }
                    catch (Exception)
                    {
                        if (!TryRecover(reader)) break;
                    }
                }
            }

            return null; // 未找到指定位置的段落
        }

        /// <summary>
        /// 尝试跳过无效数据并恢复读取
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        private bool TryRecover(BinaryReader reader)
        {
            // Seeking forward past the end does not throw on a FileStream, so this normally
            // returns true and the caller's loop ends on its position check; it returns false only
            // when the seek itself fails.
            try
            {
                // 跳过一个字节并尝试重新读取
                reader.BaseStream.Seek(1, SeekOrigin.Current);
                return true;
            }
            catch
            {
                // 无法恢复
                return false;
            }
        }

        /// <summary>
        /// 计算CRC值 (简单累加和)
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private uint CalculateCRC(byte[] data)
        {
            // Returns the unsigned sum of all bytes, wrapping modulo 2^32: {1, 2, 255} gives 258,
            // and an empty array gives 0.
            uint crc = 0;
            foreach (var b in data)
            {
                crc += b;
            }

            return crc;
        }

        #region 文件操作

        /// <summary>
        /// 获取文件信息
        /// </summary>
        /// <returns></returns>
        public FileInfo GetFileInfo()
        {
            // A new FileInfo is created on each call, so Exists and Length reflect the file as it
            // is when they are first queried.
            return new FileInfo(_filePath);
        }

        /// <summary>
        /// 清空文件
        /// </summary>
        public void ClearFile()
        {
            using (var stream = new FileStream(_filePath, FileMode.Create))
            {
            }
        }

        #endregion
    }

    /// <summary>
    /// Holds one decoded record. Position is the value stored in the record, which the positioned
    /// WriteString overload can set to something other than the record's offset in the file.
    /// </summary>
    public class DataSegment<T>
    {
        public byte Type { get; set; }

        public T Data { get; set; }

        public DateTime Timestamp { get; set; }

        public long Position { get; set; }
    }
}
