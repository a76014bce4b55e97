/*
 * Converts objects to and from byte arrays in several formats: raw unmanaged struct layout via
 * Marshal, BinaryFormatter streams, UTF-8 JSON and XML text. SerializeDic and DeserializeDic form
 * a matched pair on top of the BinaryFormatter helpers, storing a dictionary's values as property
 * columns. Every method is static and independent.
 */
using System;
using System.Collections.Generic;

using System.Linq;
using System.Reflection;
using System.Text;
using Newtonsoft.Json;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System.Xml.Serialization;
using System.Runtime.CompilerServices;

namespace AppHelper
{
    public class ObjSerialize
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static byte[] RawSerialize(object anything)
        {
            // Marshal.SizeOf requires a type with a defined unmanaged layout. The bytes produced
            // are that layout, not a managed object graph.
            int rawsize = Marshal.SizeOf(anything);
            IntPtr buffer = Marshal.AllocHGlobal(rawsize);
            Marshal.StructureToPtr(anything, buffer, false);
            byte[] rawdatas = new byte[rawsize];
            Marshal.Copy(buffer, rawdatas, 0, rawsize);
            Marshal.FreeHGlobal(buffer);
            return rawdatas;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static object RawDeserialize(byte[] rawdatas, object obj)
        {
            // Delegates with version 0; the version argument does not affect the result.
            return RawDeserialize(rawdatas, obj, 0);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static object RawDeserialize(byte[] rawdatas, object obj, int version)
        {
            // obj is used only for its size and runtime type. rawdatas must hold at least that
            // many bytes, and any extra bytes are ignored.
            int rawsize = Marshal.SizeOf(obj);
            IntPtr buffer = Marshal.AllocHGlobal(rawsize);
            Marshal.Copy(rawdatas, 0, buffer, rawsize);
            // PtrToStructure builds a new object of obj's type from the copied bytes, and obj
            // itself is left unchanged.
            object retobj = Marshal.PtrToStructure(buffer, obj.GetType());
            Marshal.FreeHGlobal(buffer);
            return retobj;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static byte[] SerializeBinary(object request)
        {
            BinaryFormatter serializer = new BinaryFormatter();
            MemoryStream ms = new MemoryStream();
            serializer.Serialize(ms, request);
            // ToArray copies the whole stream content regardless of the current position.
            return ms.ToArray();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static object DeserializeBinary(byte[] buf)
        {
            // A null buffer yields null instead of an exception.
            if (buf == null)
            {
                return null;
            }
            BinaryFormatter seriallizer = new BinaryFormatter();
            MemoryStream ms = new MemoryStream();
            ms.Write(buf, 0, buf.Length);
            // The stream must be rewound after writing, otherwise Deserialize would start at the
            // end.
            ms.Seek(0, SeekOrigin.Begin);
            return seriallizer.Deserialize(ms);

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static byte[] SerializeObject(object obj)
        {
            // The resulting bytes are UTF-8 JSON text, which DeserializeObject reverses.
            var json = JsonConvert.SerializeObject(obj);
            return Encoding.UTF8.GetBytes(json);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static object DeserializeObject(byte[] bytes)
        {
            var json = Encoding.UTF8.GetString(bytes);
            // No target type is given, so Json.NET returns its own token objects such as JObject
            // or JArray, not the original type.
            return JsonConvert.DeserializeObject(json);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static byte[] SerializeDic(Dictionary<string, object> dic)
        {
            // Layout: [0] entry count, [1] key list, [2] value type name, [3] property count, [4]
            // PropertyInfo list, then the values grouped by property.
            var list = new List<object>();
            list.Add(dic.Count);
            list.Add(dic.Keys.ToList());
            // Every value is read through the properties of the first non-null value's type. An
            // empty or all-null dictionary falls back to object, which has no public properties.
            var type = dic.Values.FirstOrDefault(v => v != null)?.GetType() ?? typeof(object);
            list.Add(type.AssemblyQualifiedName);
            var fields = type.GetProperties().ToList();
            list.Add(fields.Count);
            list.Add(fields);
            // The outer loop runs over properties. For 2 entries and 3 properties, slots 5 and 6
            // hold property 0 for entries 0 and 1, slots 7 and 8 hold property 1, and so on.
            foreach (var field in fields)
            {
                foreach (var item in dic)
                {
                    // A null entry writes null for every property.
                    list.Add(item.Value == null ? null : field.GetValue(item.Value));
                }
            }
            return SerializeBinary(list);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Dictionary<string, object> DeserializeDic(byte[] bytes)
        {
            // Reverses SerializeDic and relies on exactly that layout: entries and properties must
            // stay in the same order they were written.
            var list = DeserializeBinary(bytes) as List<object>;
            var count = (int)list[0];
            List<string> keys = list[1] as List<string>;
            var keysCount = keys.Count;
            var fieldsCount = (int)list[3];
            var fields = list[4] as List<PropertyInfo>;
            var dic = new Dictionary<string, object>(count);
            object value = null;
            PropertyInfo field = null;
            object push;
            var startIdx = 5;
            for (int idx = 0; idx < count; idx++)
            {
                // Each entry, including one stored as null, gets a new instance made through a
                // non-public constructor if needed. Null slots are simply left at the instance's
                // defaults.
                value = Activator.CreateInstance(Type.GetType(list[2].ToString()), true);
                for (int idy = 0; idy < fieldsCount; idy++)
                {
                    field = fields[idy];
                    // The index mirrors the writer's ordering: with 2 entries, property 1 of entry
                    // 0 is at 5 + 1*2 + 0 = 7.
                    push = list[startIdx + idy * count + idx];
                    if (push != null)
                    {
                        field.SetValue(value, push);
                    }
                }
                // Dictionary.Add throws on a duplicate key, so the keys must stay distinct.
                dic.Add(keys[idx], value);
            }
            return dic;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Stream TransforToXMLFormat(object obj)
        {
            // Despite its name, this writes the BinaryFormatter stream.
            BinaryFormatter seriallizer = new BinaryFormatter();
            MemoryStream ms = new MemoryStream();

            seriallizer.Serialize(ms, obj);
            // The stream is returned positioned at its end, so callers must seek to 0 before
            // reading.
            return ms;
        }

        /// <summary>
        /// 对象序列化为XML
        /// </summary>
        /// <param name="o">对象</param>
        /// <param name="encoding">编码，当使用string时添加，xml文件时不要用。</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string XmlSerialize(object o, Encoding encoding)
        {
            using (var stream = new MemoryStream())
            {
                using (var writer = new StreamWriter(stream, encoding))
                {
                    // XmlSerializer needs a public type with a public parameterless constructor,
                    // and only serializes public members.
                    var serializer = new XmlSerializer(o.GetType());
                    serializer.Serialize(writer, o);
                    // Flushing pushes the writer's buffered text into the stream before its length
                    // is read.
                    writer.Flush();

                    var size = (int)stream.Length;
                    var buffer = new byte[size];
                    stream.Position = 0;
                    stream.Read(buffer, 0, size);
                    // Any byte-order mark the StreamWriter wrote for this encoding is part of the
                    // buffer and is decoded into the returned string.
                    return encoding.GetString(buffer);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static MemoryStream ReadFile(string path)
        {
            MemoryStream newSteam = new MemoryStream();
            using (FileStream fileSteam = new FileStream(path, FileMode.Open, FileAccess.Read))
            {
                // Copies the file in chunks of up to 1 MiB until Read returns 0.
                byte[] buffer = new byte[1024 * 1024];
                int Length = fileSteam.Read(buffer, 0, buffer.Length);
                while (Length > 0)
                {
                    newSteam.Write(buffer, 0, Length);
                    Length = fileSteam.Read(buffer, 0, buffer.Length);
                }
                // The copy is rewound so the caller can read it from the start. The file handle is
                // closed on return, and the caller owns the memory stream.
                newSteam.Position = 0;
                return newSteam;
            }
        }
    
}
}
