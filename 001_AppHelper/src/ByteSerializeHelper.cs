/*
 * Turns objects into packed byte buffers and back by reflection, with a version-filtered copy of
 * each path and a Marshal-based path for plain structs. The writers first compute the total size
 * with the same per-member rules that GetObjectToBytesLength and PropertyByteSize use, allocate or
 * check the buffer, then walk the members while advancing one offset. The readers walk the same
 * order and advance a ref offset, so nested calls continue where the parent stopped. Scalars pass
 * through objConvert and BytesTovalue, which use BitConverter and so follow the machine's byte
 * order. Writer, size and reader rules must change together, or the offsets drift apart.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using AppHelper.Attributes;
using AppHelper.Extenders;
namespace AppHelper
{
    /// <summary>
    /// Converts objects to and from flat byte buffers by reflection. Properties come first, in
    /// ByteData order when the type tags any with ByteDataAttribute (untagged ones are then left
    /// out), else in GetProperties order; then public fields in GetFields order. Properties of type string or
    /// List&lt;T&gt; are skipped entirely and take no bytes.
    /// </summary>
    public class ByteSerializeHelper
    {
        /// <summary>
        /// Computes the byte length first, then fills either a new buffer or a caller buffer that
        /// must be exactly that long, writing members at a running offset. Example: properties int
        /// A and short B with type sizes 4 and 2, and no public fields, give a length of 6, with A
        /// in bytes 0-3 and B in bytes 4-5. Nested objects are written by recursive calls that each
        /// allocate their own buffer, which is then copied in at the offset.
        /// </summary>
        public static byte[] ObjectToByte(object data, byte[] bytes = null)
        {
            // A bare array of scalars (e.g. a char[24] name) is its elements one after another;
            // its own properties (SyncRoot is the array itself) are no members to write.
            if (data is Array scalars && !IsNestedType(data.GetType().GetElementType()))
            {
                var elementType = data.GetType().GetElementType();
                var size = elementType.GetTypeSize();
                // A caller buffer is used as it is here, so it must hold Length times size bytes.
                // Element i goes at i * size, so element 3 of a size-4 array lands at offset 12.
                bytes ??= new byte[scalars.Length * size];
                for (int i = 0; i < scalars.Length; i++)
                    Array.Copy(objConvert(scalars.GetValue(i), elementType), 0, bytes, i * size, size);
                return bytes;
            }
            //反射获取字段属性
            var infos = GetByteProperties(data.GetType());
            // GetFields() returns all public fields, static ones included. They are written after
            // every property.
            var filedinfos = data.GetType().GetFields().ToList();
            // Field sizes work as follows. An array whose element size is 0 takes its count from a
            // property named after the field plus "Length". Any other array uses the count
            // GetArrayLength gives for its type, or 0. A non-array field takes its type size plus
            // 2, so a lone int field of size 4 adds 6 bytes. The field write and the readers also
            // step over those 2 bytes after each non-array field.
            var length = infos.Where(p => IsListType(p.PropertyType) == false).Where(p => p.PropertyType != typeof(string)).Sum(p => PropertyByteSize(data, p)) + filedinfos.Sum(p => p.FieldType.IsArray ? p.FieldType.GetElementType().GetTypeSize() == 0 ? (int)ReflectionHelper.GetPropertyValue(data, p.Name + "Length") * p.FieldType.GetElementType().GetTypeSize() : (p.FieldType.GetArrayLength() ?? 0) * p.FieldType.GetElementType().GetTypeSize() : p.FieldType.GetTypeSize() + 2);
            // A caller buffer of the wrong size throws before anything is written.
            if (bytes == null)
                bytes = new byte[length];
            else if (bytes.Length != length)
                throw new Exception($"数组大小[{bytes.Length}]不等于对象大小[{length}]");
            var index = 0;
            foreach (var info in infos)
            {
                if (IsListType(info.PropertyType) == false && info.PropertyType != typeof(string))
                {
                    bool isArray = info.PropertyType.IsArray;
                    if (isArray)
                    {
                        var arrayValue = (Array)info.GetValue(data, null);
                        // The count is the member's [Length]/[Size], else the array's own length.
                        var arrayLength = GetArrayLength(arrayValue, info);
                        // Each nested element is written by its own recursive call, and the offset
                        // advances by however many bytes that call produced, so the elements of
                        // one array may differ in size. The continue skips the scalar path.
                        if (IsNestedType(info.PropertyType.GetElementType()))
                        {
                            for (int i = 0; i < arrayLength; i++)
                            {
                                var nested = ObjectToByte(arrayValue.GetValue(i));
                                Array.Copy(nested, 0, bytes, index, nested.Length);
                                index += nested.Length;
                            }
                            continue;
                        }
                        for (int i = 0; i < arrayLength; i++)
                        {
                            // A fixed-length member whose array is missing or shorter keeps
                            // zeros in the rest of its bytes.
                            if (arrayValue == null || i >= arrayValue.Length)
                                break;
                            var value = arrayValue.GetValue(i);
                            Array.Copy(objConvert(value, info.PropertyType.GetElementType()), 0, bytes, index + i * info.PropertyType.GetElementType().GetTypeSize(), info.PropertyType.GetElementType().GetTypeSize());
                        }
                        // The offset moves by the full count even when fewer elements were
                        // written, which matches PropertyByteSize. With count 8, element size s
                        // and 3 elements present, 3*s bytes are written and the offset advances
                        // 8*s.
                        index += arrayLength * info.PropertyType.GetElementType().GetTypeSize();
                    }
                    else if (IsNestedType(info.PropertyType))
                    {
                        // A null nested object takes no bytes, as in the size sum.
                        var nestedValue = info.GetValue(data, null);
                        if (nestedValue == null)
                            continue;
                        var nested = ObjectToByte(nestedValue);
                        Array.Copy(nested, 0, bytes, index, nested.Length);
                        index += nested.Length;
                    }
                    else
                    {
                        var value = info.GetValue(data, null);
                        // Copies exactly the type size from what objConvert returned. Enums and
                        // bool go through objConvert too, and any type it does not list throws
                        // there.
                        Array.Copy(objConvert(value, info.PropertyType), 0, bytes, index, info.PropertyType.GetTypeSize());
                        index += info.PropertyType.GetTypeSize();
                    }
                }
            }
            foreach (var info in filedinfos)
            {
                bool isArray = info.FieldType.IsArray;
                if (isArray)
                {
                    var arrayValue = (Array)info.GetValue(data);
                    // Without a SizeAttribute, the count is the UInt16 already in the output
                    // buffer at the current offset. That is zero in a newly allocated buffer, or
                    // whatever a caller-supplied buffer holds there.
                    var arrayLength = info.GetCustomAttribute<SizeAttribute>()?.LengthOrIndex ?? BitConverter.ToUInt16(bytes, index);
                    for (int i = 0; i < arrayLength; i++)
                    {
                        // arrayValue must hold at least arrayLength elements, or GetValue throws.
                        var value = arrayValue.GetValue(i);
                        Array.Copy(objConvert(value, info.FieldType.GetElementType()), 0, bytes, index + i * info.FieldType.GetElementType().GetTypeSize(), info.FieldType.GetElementType().GetTypeSize());
                    }
                    index += arrayLength * info.FieldType.GetElementType().GetTypeSize();
                }
                else
                {
                    var value = info.GetValue(data);
                    Array.Copy(objConvert(value, info.FieldType), 0, bytes, index, info.FieldType.GetTypeSize());
                    // The 2 bytes after each scalar field are left as they are (zero in a new
                    // buffer), and the readers skip them too.
                    index += info.FieldType.GetTypeSize() + 2;
                }
            }
            return bytes;
        }
        /// <summary>
        /// Same layout as the other writer, but only over members whose EcalAttribute range holds
        /// version, that is From &lt;= version &lt;= To. Members without the attribute drop out,
        /// because the null-lifted comparison is false. Example: From 2 and To 5 keep a member for
        /// versions 2 to 5 and drop it for 6. ByteDataAttribute order and the scalar-array shortcut
        /// are not used, so properties follow GetProperties order.
        /// </summary>
        public static byte[] ObjectToByte(object data, int version, byte[] bytes = null)
        {
            //反射获取字段属性
            var infos = data.GetType().GetProperties().Where(p => ((EcalAttribute)p.GetCustomAttribute(typeof(EcalAttribute)))?.ULpatch_VersionFrom <= version
                                  && ((EcalAttribute)p.GetCustomAttribute(typeof(EcalAttribute)))?.ULpatch_VersionTo >= version).ToList();

            var filedinfos = data.GetType().GetFields().Where(p => ((EcalAttribute)p.GetCustomAttribute(typeof(EcalAttribute)))?.ULpatch_VersionFrom <= version
                       && ((EcalAttribute)p.GetCustomAttribute(typeof(EcalAttribute)))?.ULpatch_VersionTo >= version).ToList();

            // Nested members are sized by PropertyByteSize and written by the unversioned
            // ObjectToByte, so their own members are not filtered by version.
            var length = infos.Where(p => IsListType(p.PropertyType) == false).Where(p => p.PropertyType != typeof(string)).Sum(p => PropertyByteSize(data, p)) + filedinfos.Sum(p => p.FieldType.IsArray ? p.FieldType.GetElementType().GetTypeSize() == 0 ? (int)ReflectionHelper.GetPropertyValue(data, p.Name + "Length") * p.FieldType.GetElementType().GetTypeSize() : (p.FieldType.GetArrayLength() ?? 0) * p.FieldType.GetElementType().GetTypeSize() : p.FieldType.GetTypeSize() + 2);
            if (bytes == null)
                bytes = new byte[length];
            else if (bytes.Length != length)
                throw new Exception($"数组大小[{bytes.Length}]不等于对象大小[{length}]");
            var index = 0;
            foreach (var info in infos)
            {
                if (IsListType(info.PropertyType) == false && info.PropertyType != typeof(string))
                {
                    bool isArray = info.PropertyType.IsArray;
                    if (isArray)
                    {
                        var arrayValue = (Array)info.GetValue(data, null);
                        var arrayLength = GetArrayLength(arrayValue, info);
                        if (IsNestedType(info.PropertyType.GetElementType()))
                        {
                            for (int i = 0; i < arrayLength; i++)
                            {
                                var nested = ObjectToByte(arrayValue.GetValue(i));
                                Array.Copy(nested, 0, bytes, index, nested.Length);
                                index += nested.Length;
                            }
                            continue;
                        }
                        for (int i = 0; i < arrayLength; i++)
                        {
                            // A fixed-length member whose array is missing or shorter keeps
                            // zeros in the rest of its bytes.
                            if (arrayValue == null || i >= arrayValue.Length)
                                break;
                            var value = arrayValue.GetValue(i);
                            Array.Copy(objConvert(value, info.PropertyType.GetElementType()), 0, bytes, index + i * info.PropertyType.GetElementType().GetTypeSize(), info.PropertyType.GetElementType().GetTypeSize());
                        }
                        index += arrayLength * info.PropertyType.GetElementType().GetTypeSize();
                    }
                    else if (IsNestedType(info.PropertyType))
                    {
                        // A null nested object takes no bytes, as in the size sum.
                        var nestedValue = info.GetValue(data, null);
                        if (nestedValue == null)
                            continue;
                        var nested = ObjectToByte(nestedValue);
                        Array.Copy(nested, 0, bytes, index, nested.Length);
                        index += nested.Length;
                    }
                    else
                    {
                        var value = info.GetValue(data, null);
                        Array.Copy(objConvert(value, info.PropertyType), 0, bytes, index, info.PropertyType.GetTypeSize());
                        index += info.PropertyType.GetTypeSize();
                    }
                }
            }
            foreach (var info in filedinfos)
            {
                bool isArray = info.FieldType.IsArray;
                if (isArray)
                {
                    var arrayValue = (Array)info.GetValue(data);
                    // Field arrays and scalar fields follow the same count and +2 rules as in the
                    // unversioned writer.
                    var arrayLength = info.GetCustomAttribute<SizeAttribute>()?.LengthOrIndex ?? BitConverter.ToUInt16(bytes, index);
                    for (int i = 0; i < arrayLength; i++)
                    {
                        var value = arrayValue.GetValue(i);
                        Array.Copy(objConvert(value, info.FieldType.GetElementType()), 0, bytes, index + i * info.FieldType.GetElementType().GetTypeSize(), info.FieldType.GetElementType().GetTypeSize());
                    }
                    index += arrayLength * info.FieldType.GetElementType().GetTypeSize();
                }
                else
                {
                    var value = info.GetValue(data);
                    Array.Copy(objConvert(value, info.FieldType), 0, bytes, index, info.FieldType.GetTypeSize());
                    index += info.FieldType.GetTypeSize() + 2;
                }
            }
            return bytes;
        }
        /// <summary>
        /// Fills an existing object from bytes starting at index, and leaves index just past the
        /// last byte read, so a caller can decode consecutive records or continue after a nested
        /// one. Example: with int A and short B of sizes 4 and 2 and index 10, A is read at 10, B
        /// at 14, and index ends at 16. Member order and sizes follow ObjectToByte, and the object
        /// passed in is returned.
        /// </summary>
        public static object BytesToObject(byte[] bytes, object data, ref int index)
        {
            //反射获取字段属性

            var infos = GetByteProperties(data.GetType());
            var filedinfos = data.GetType().GetFields().ToList();



            //索引

            foreach (var info in infos)
            {
                if (IsListType(info.PropertyType) == false && info.PropertyType != typeof(string))
                {
                    if (info.PropertyType.IsArray)
                    {
                        // The element count is the member's [Length]/[Size], else the length of
                        // the array it already holds; a missing array is created at that count.
                        Array array2 = (Array)ReflectionHelper.GetPropertyValue(data, info.Name);
                        var arrayLength = GetArrayLength(array2, info);
                        var elementType = info.PropertyType.GetElementType();
                        // An existing array that is long enough is filled in place and its extra
                        // tail is left untouched. A missing or shorter array is replaced by a new
                        // one sized to the count.
                        if (array2 == null || array2.Length < arrayLength)
                            array2 = Array.CreateInstance(elementType, arrayLength);
                        for (int i = 0; i < arrayLength; i++)
                        {
                            if (IsNestedType(elementType))
                            {
                                // A nested element reuses the object already in the slot or gets a
                                // new one from its parameterless constructor. The recursive call
                                // advances index itself.
                                array2.SetValue(BytesToObject(bytes, array2.GetValue(i) ?? Activator.CreateInstance(elementType), ref index), i);
                                continue;
                            }
                            array2.SetValue(BytesTovalue(elementType, bytes, index), i);
                            index += elementType.GetTypeSize();
                        }
                        ReflectionHelper.SetProPertyValue(data, info.Name, array2);
                    }
                    else if (IsNestedType(info.PropertyType))
                    {
                        // A null nested property gets a new instance from its parameterless
                        // constructor, which is filled and assigned back. A non-null one is filled
                        // in place.
                        var nested = info.GetValue(data, null) ?? Activator.CreateInstance(info.PropertyType);
                        BytesToObject(bytes, nested, ref index);
                        ReflectionHelper.SetProPertyValue(data, info.Name, nested);
                    }
                    else
                    {
                        ReflectionHelper.SetProPertyValue(data, info.Name, BytesTovalue(info.PropertyType, bytes, index));
                        index = index + info.PropertyType.GetTypeSize();
                    }

                }
            }

            foreach (var info in filedinfos)
            {
                if (info.FieldType.IsArray)
                {
                    // The field's current array is filled in place, so it must already hold at
                    // least arrayLength elements, or SetValue throws.
                    Array array2 = (Array)ReflectionHelper.GetPropertyValue(data, info.Name);
                    // Without a SizeAttribute, the element count is the UInt16 stored at index,
                    // read in machine byte order.
                    var arrayLength = info.GetCustomAttribute<SizeAttribute>()?.LengthOrIndex ?? BitConverter.ToUInt16(bytes, index);
                    for (int i = 0; i < arrayLength; i++)
                    {
                        // Element i follows the count at index + 2 + i * elementSize.
                        array2.SetValue(BytesTovalue(info.FieldType.GetElementType(), bytes, index + 2 + i * info.FieldType.GetElementType().GetTypeSize()), i);
                    }

                    ReflectionHelper.SetProPertyValue(data, info.Name, array2);
                    // Moves past the 2-byte count slot and the elements, so count 3 with element
                    // size 4 advances 14.
                    index = index + 2 + info.FieldType.GetElementType().GetTypeSize() * arrayLength;
                }
                else
                {
                    ReflectionHelper.SetProPertyValue(data, info.Name, BytesTovalue(info.FieldType, bytes, index));
                    index = index + info.FieldType.GetTypeSize() + 2;
                }

            }
            return data;
        }
        /// <summary>
        /// Versioned reader with the same EcalAttribute filter as the versioned writer. Properties
        /// are read only as scalars or as flat arrays of scalars, and there is no branch for nested
        /// objects here.
        /// </summary>
        public static object BytesToObject(byte[] bytes, object data, ref int index, int version)
        {
            //反射获取字段属性
            var infos = data.GetType().GetProperties().Where(p => ((EcalAttribute)p.GetCustomAttribute(typeof(EcalAttribute)))?.ULpatch_VersionFrom <= version
                                  && ((EcalAttribute)p.GetCustomAttribute(typeof(EcalAttribute)))?.ULpatch_VersionTo >= version).ToList();

            var filedinfos = data.GetType().GetFields().Where(p => ((EcalAttribute)p.GetCustomAttribute(typeof(EcalAttribute)))?.ULpatch_VersionFrom <= version
                       && ((EcalAttribute)p.GetCustomAttribute(typeof(EcalAttribute)))?.ULpatch_VersionTo >= version).ToList();

            //索引

            foreach (var info in infos)
            {
                if (IsListType(info.PropertyType) == false && info.PropertyType != typeof(string))
                {
                    if (info.PropertyType.IsArray)
                    {
                        // The count comes from ReflectionHelper.GetArrayLength. The current array
                        // is cloned through Array.Clone, filled, and assigned back, so the array
                        // instance held before the call keeps its old contents.
                        var arrayLength = ReflectionHelper.GetArrayLength(data, info.Name);
                        var value = ReflectionHelper.GetPropertyValue(data, info.Name);
                        Array array2 = (Array)value.GetType().GetMethod("Clone").Invoke(value, null);
                        for (int i = 0; i < arrayLength; i++)
                        {
                            array2.SetValue(BytesTovalue(info.PropertyType.GetElementType(), bytes, index + i * info.PropertyType.GetElementType().GetTypeSize()), i);
                        }
                        ReflectionHelper.SetProPertyValue(data, info.Name, array2);
                        // Element i sits at index + i * size, and the offset advances once for the
                        // whole array, with no count slot in front of property arrays.
                        index = index + info.PropertyType.GetElementType().GetTypeSize() * arrayLength;
                    }
                    else
                    {
                        ReflectionHelper.SetProPertyValue(data, info.Name, BytesTovalue(info.PropertyType, bytes, index));
                        index = index + info.PropertyType.GetTypeSize();
                    }

                }
            }

            foreach (var info in filedinfos)
            {
                if (info.FieldType.IsArray)
                {
                    // Field arrays are cloned the same way, then read with the count slot and +2
                    // layout of the unversioned reader.
                    Array array2 = (Array)ReflectionHelper.GetPropertyValue(data, info.Name).GetType().GetMethod("Clone").Invoke(ReflectionHelper.GetPropertyValue(data, info.Name), null);
                    var arrayLength = info.GetCustomAttribute<SizeAttribute>()?.LengthOrIndex ?? BitConverter.ToUInt16(bytes, index);
                    for (int i = 0; i < arrayLength; i++)
                    {
                        array2.SetValue(BytesTovalue(info.FieldType.GetElementType(), bytes, index + 2 + i * info.FieldType.GetElementType().GetTypeSize()), i);
                    }

                    ReflectionHelper.SetProPertyValue(data, info.Name, array2);
                    index = index + 2 + info.FieldType.GetElementType().GetTypeSize() * arrayLength;
                }
                else
                {
                    ReflectionHelper.SetProPertyValue(data, info.Name, BytesTovalue(info.FieldType, bytes, index));
                    index = index + info.FieldType.GetTypeSize() + 2;
                }

            }
            return data;
        }
        /// <summary>
        /// Array count: from LengthAttribute, else SizeAttribute, else the array's own length (0
        /// when it is null).
        /// </summary>
        private static int GetArrayLength(Array array, PropertyInfo elementInfo)
        {
            // [Length(8)] gives 8 even for a 3-element or null array. With neither attribute, a
            // 3-element array gives 3.
            return elementInfo.GetCustomAttribute<LengthAttribute>()?.Length
                ?? elementInfo.GetCustomAttribute<SizeAttribute>()?.LengthOrIndex
                ?? array?.Length ?? 0;
        }

        /// <summary>
        /// The members that go on the wire: when the type tags any property with ByteDataAttribute,
        /// only the tagged ones in ByteData order; otherwise every property in reflection order.
        /// </summary>
        private static PropertyInfo[] GetByteProperties(Type type)
        {
            var infos = type.GetProperties();
            var tagged = infos.Where(p => p.GetCustomAttribute<ByteDataAttribute>() != null).ToArray();
            // OrderBy is stable, so tags with equal Index keep reflection order.
            return tagged.Length == 0 ? infos : tagged.OrderBy(p => p.GetCustomAttribute<ByteDataAttribute>().Index).ToArray();
        }

        /// <summary>
        /// A class member (other than string, array or list) is written as its own members, in place.
        /// </summary>
        private static bool IsNestedType(Type type)
        {
            // Structs and enums are value types, not classes, so they are never nested. Enums
            // convert through their underlying type, while structs reach objConvert's default case
            // and throw.
            return type.IsClass && type != typeof(string) && !type.IsArray && !IsListType(type);
        }

        /// <summary>
        /// Bytes a property takes: a scalar its type size, a nested object its own size (0 when
        /// null), an array its count times the element size.
        /// </summary>
        private static int PropertyByteSize(object data, PropertyInfo p)
        {
            // The value is read once and is used only for arrays and nested objects.
            var value = p.GetValue(data, null);
            if (p.PropertyType.IsArray)
            {
                var array = (Array)value;
                var count = GetArrayLength(array, p);
                var elementType = p.PropertyType.GetElementType();
                if (!IsNestedType(elementType))
                    return count * elementType.GetTypeSize();
                var size = 0;
                // A null element is sized as a new default instance, the same object BytesToObject
                // would create for it.
                for (int i = 0; i < count; i++)
                    size += GetObjectToBytesLength(array.GetValue(i) ?? Activator.CreateInstance(elementType));
                return size;
            }
            if (IsNestedType(p.PropertyType))
                return value == null ? 0 : GetObjectToBytesLength(value);
            return p.PropertyType.GetTypeSize();
        }
        /// <summary>
        /// Copies each target property whose same-named source property has the identical type. The
        /// source type must declare a property for every target property name, otherwise reading
        /// PropertyType off the null lookup throws.
        /// </summary>
        public static object ObjectCopy(object Sourcedata, object Targetdata)
        {
            var infos = Targetdata.GetType().GetProperties();
            foreach (var info in infos)
            {
                if (info.PropertyType != Sourcedata.GetType().GetProperty(info.Name).PropertyType)
                {
                    continue;
                }
                //前面的数据会被覆盖
                ReflectionHelper.SetProPertyValue(Targetdata, info.Name, ReflectionHelper.GetPropertyValue(Sourcedata, info.Name));
            }
            return Targetdata;
        }
        /// <summary>
        /// Copies every target property by name with no type check, so the source must expose each
        /// of those names.
        /// </summary>
        public static void ObjectCopyArray(object Sourcedata, object Targetdata)
        {
            //目标数据是源数据的子集，在对应ECAL通讯数组接收环节适用
            var infos = Targetdata.GetType().GetProperties();
            foreach (var info in infos)
            {
                //前面的数据会被覆盖
                ReflectionHelper.SetProPertyValue(Targetdata, info.Name, ReflectionHelper.GetPropertyValue(Sourcedata, info.Name));
            }
        }
        /// <summary>
        /// The property list comes from the first target item, so an empty target list throws.
        /// Items pair by index, and Sourcedata needs at least as many items as Targetdata.
        /// </summary>
        public static void ObjectCopyArray<T>(List<T> Sourcedata, List<T> Targetdata)
        {
            //目标数据是源数据的子集，在对应ECAL通讯数组接收环节适用

            var infos = Targetdata[0].GetType().GetProperties();
            for (int i = 0; i < Targetdata.Count; i++)
            {
                foreach (var info in infos)
                {
                    //前面的数据会被覆盖
                    ReflectionHelper.SetProPertyValue(Targetdata[i], info.Name, ReflectionHelper.GetPropertyValue(Sourcedata[i], info.Name));
                }
            }
        }
        /// <summary>
        /// Properties whose declared type appears in ProtectingObjects are set to their own current
        /// value, which keeps them unchanged. Every other property takes the same-named value from
        /// the source.
        /// </summary>
        public static object ObjectCopy(object Sourcedata, object Targetdata, Type[] ProtectingObjects)
        {
            var infos = Targetdata.GetType().GetProperties();
            foreach (var info in infos)
            {
                if (ProtectingObjects.Contains(Targetdata.GetType().GetProperty(info.Name).PropertyType))
                {
                    ReflectionHelper.SetProPertyValue(Targetdata, info.Name, ReflectionHelper.GetPropertyValue(Targetdata, info.Name));
                    continue;
                }
                else
                    ReflectionHelper.SetProPertyValue(Targetdata, info.Name, ReflectionHelper.GetPropertyValue(Sourcedata, info.Name));

            }
            return Targetdata;
        }
        public static int GetObjectToBytesLength(object data, int length = 0)
        {
            // Mirrors ObjectToByte's sizing, including the shortcut for arrays of scalars, so the
            // result equals the buffer length ObjectToByte allocates.
            if (data is Array scalars && !IsNestedType(data.GetType().GetElementType()))
                return scalars.Length * data.GetType().GetElementType().GetTypeSize();
            var infos = GetByteProperties(data.GetType());
            var filedinfos = data.GetType().GetFields().ToList();
            return infos.Where(p => IsListType(p.PropertyType) == false).Where(p => p.PropertyType != typeof(string)).Sum(p => PropertyByteSize(data, p)) +

                       filedinfos.Sum(p => p.FieldType.IsArray ? p.FieldType.GetElementType().GetTypeSize() == 0 ? (int)ReflectionHelper.GetPropertyValue(data, p.Name + "Length") * p.FieldType.GetElementType().GetTypeSize() : (p.FieldType.GetArrayLength() ?? 0) * p.FieldType.GetElementType().GetTypeSize() : p.FieldType.GetTypeSize() + 2);
        }

        /// <summary>
        /// Same sum, taken over the EcalAttribute-filtered members that the versioned writer and
        /// reader use.
        /// </summary>
        public static int GetObjectToBytesLengthForVersion(object data, int version, int length = 0)
        {
            //反射获取字段属性
            var infos = data.GetType().GetProperties().Where(p => ((EcalAttribute)p.GetCustomAttribute(typeof(EcalAttribute)))?.ULpatch_VersionFrom <= version
                                  && ((EcalAttribute)p.GetCustomAttribute(typeof(EcalAttribute)))?.ULpatch_VersionTo >= version).ToList();

            var filedinfos = data.GetType().GetFields().Where(p => ((EcalAttribute)p.GetCustomAttribute(typeof(EcalAttribute)))?.ULpatch_VersionFrom <= version
                       && ((EcalAttribute)p.GetCustomAttribute(typeof(EcalAttribute)))?.ULpatch_VersionTo >= version).ToList();

            return infos.Where(p => IsListType(p.PropertyType) == false).Where(p => p.PropertyType != typeof(string)).Sum(p => PropertyByteSize(data, p)) + filedinfos.Sum(p => p.FieldType.IsArray ? p.FieldType.GetElementType().GetTypeSize() == 0 ? (int)ReflectionHelper.GetPropertyValue(data, p.Name + "Length") * p.FieldType.GetElementType().GetTypeSize() : (p.FieldType.GetArrayLength() ?? 0) * p.FieldType.GetElementType().GetTypeSize() : p.FieldType.GetTypeSize() + 2);
        }

        public static byte[] BytesMerge(byte[] byteA, byte[] byteB)
        {
            // The result holds byteA then byteB, so 2 and 3 bytes give 5, with byteB starting at
            // offset 2.
            var result = new byte[byteA.Length + byteB.Length];
            Array.Copy(byteA, 0, result, 0, byteA.Length);
            Array.Copy(byteB, 0, result, byteA.Length, byteB.Length);
            return result;
        }

        /// <summary>
        /// Enums are converted as their underlying type. Bool becomes one byte, 1 or 0, and char
        /// keeps its low 8 bits; byte and sbyte are one byte each. Other listed numbers go through
        /// Convert.ToX, which throws OverflowException when the value does not fit (70000 for
        /// Int16). They then go through the matching BitConverter.GetBytes in machine byte order,
        /// so Int16 258 becomes 02 01 on little-endian. The "[]" cases accept array type names and
        /// look up GetBytes by element type.
        /// </summary>
        private static byte[] objConvert(object data, Type type)
        {
            object z;
            if (type.IsEnum)
                type = Enum.GetUnderlyingType(type);
            if (type == typeof(bool))
                return new[] { (byte)(Convert.ToBoolean(data) ? 1 : 0) };
            if (type == typeof(char))
                return new[] { (byte)Convert.ToChar(data) };
            switch (type.Name)
            {
                case nameof(Int32):
                case "Int32[]":
                    {
                        z = Convert.ToInt32(data);
                        break;
                    }
                case nameof(Int16):
                case "Int16[]":
                    {
                        z = Convert.ToInt16(data);
                        break;
                    }
                case nameof(Double):
                case "Double[]":
                    {
                        z = Convert.ToDouble(data);
                        break;
                    }
                case nameof(Single):
                case "Single[]":
                    {
                        z = Convert.ToSingle(data);
                        break;
                    }
                case nameof(Byte):
                case "Byte[]":
                    {
                        // Byte and SByte have no GetBytes overload, so they are one byte as is.
                        return new[] { Convert.ToByte(data) };
                    }
                case nameof(SByte):
                case "SByte[]":
                    {
                        return new[] { (byte)Convert.ToSByte(data) };
                    }

                case nameof(Int64):
                case "Int64[]":
                    {
                        z = Convert.ToInt64(data);
                        break;
                    }
                case nameof(UInt16):
                case "UInt16[]":
                    {
                        z = Convert.ToUInt16(data);
                        break;
                    }
                case nameof(UInt32):
                case "UInt32[]":
                    {
                        z = Convert.ToUInt32(data);
                        break;
                    }
                case nameof(UInt64):
                case "UInt64[]":
                    {
                        z = Convert.ToUInt64(data);
                        break;
                    }

                default:
                    // Other types (nested objects are written by the callers) cannot be serialized.
                    throw new Exception($"不可解析的类型:{type.ToString()}");
            }
            MethodInfo getBytesMethod = typeof(BitConverter).GetMethod("GetBytes", new[] { type.IsArray ? type.GetElementType() : type });
            return (byte[])getBytesMethod.Invoke(null, new[] { z });
        }
        /// <summary>
        /// Reverse of objConvert. Enums are rebuilt from their underlying type, and bool is true
        /// for any nonzero byte. Byte, sbyte and char come from one byte, so a char reads back as
        /// 0-255 only. Other types call BitConverter's "To" plus the type name, for example ToInt32
        /// for Int32, at index.
        /// </summary>
        private static object BytesTovalue(Type type, byte[] bytes, int index)
        {
            if (type.IsEnum)
                return Enum.ToObject(type, BytesTovalue(Enum.GetUnderlyingType(type), bytes, index));
            if (type == typeof(bool))
                return bytes[index] != 0;
            if (type == typeof(byte))
                return bytes[index];
            if (type == typeof(sbyte))
                return (sbyte)bytes[index];
            if (type == typeof(char))
                return (char)bytes[index];
            MethodInfo convertMethod = typeof(BitConverter).GetMethod("To" + type.Name, new[] { typeof(byte[]), typeof(int) });
            return convertMethod.Invoke(null, new object[] { bytes, index });
        }
        /// <summary>
        /// Copies a struct through unmanaged memory, so the bytes follow its marshaling layout,
        /// padding included. The buffer is freed in finally even when marshaling throws.
        /// </summary>
        public static byte[] StructToBytes(object structure)
        {

            int size = Marshal.SizeOf(structure);//得到 上面实例的大小
            IntPtr buffer = Marshal.AllocHGlobal(size);//在计算机内存中给这个实例分配这么大的空间，并且开始的地址 为buffer
            try
            {
                // false, because the freshly allocated buffer holds no earlier structure whose
                // references would need releasing.
                Marshal.StructureToPtr(structure, buffer, false);//把实例 转换在内存中的二进制 为了传数据啊
                byte[] bytes = new byte[size];
                Marshal.Copy(buffer, bytes, 0, size);//从buffer开始，对 这个实例 内存字节 copy  得到字节数组
                return bytes;//返回 字节数组的数据啊
            }
            finally//销毁　结构体实例占用的非托管内存缓冲区。 好像是啥垃圾回收一样的 好吧 让我们清理实例
            {
                Marshal.FreeHGlobal(buffer);
            }
        }
        /// <summary>
        /// Inverse of StructToBytes for the given type. It needs startIndex + Marshal.SizeOf(type)
        /// &lt;= bytes.Length; the check covers the whole array only, and Marshal.Copy throws when
        /// it would read past the end.
        /// </summary>
        public static object BytesToStruct(byte[] bytes, int startIndex, Type strcutType)
        {
            int size = Marshal.SizeOf(strcutType);
            if (size > bytes.Length)
                throw new Exception("结构体大小大于字节数组大小！");
            IntPtr buffer = Marshal.AllocHGlobal(size);
            try
            {
                Marshal.Copy(bytes, startIndex, buffer, size);//把数据拷贝到 从bytes 拷贝数据到buffer中
                return Marshal.PtrToStructure(buffer, strcutType);  //buffer开始的地方 把数据 转换为 申明结构体的实例 返回值 返回实例object  
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
            }
        }
        private static bool IsListType(Type type)
        {
            // Only a constructed List<T> counts; other collections such as IList<T> or arrays do
            // not.
            return type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>);
        }

    }
}
