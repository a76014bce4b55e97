/*
 * Converts device presets between the DevArchive model and flat string-keyed dictionaries, using
 * reflection to copy values between object properties and dictionary entries. Incoming JSON is
 * parsed into a dictionary, and each top-level key that has an entry in ToDevArchiveMap is handed
 * to its handler together with the whole dictionary, so the handler can also read suffixed sibling
 * keys. Outgoing, PresetToDict runs every handler in ToDictMap, in list order, against one shared
 * dictionary, and DevArchiveToPresetJson appends two identifiers afterwards. Per-channel values
 * travel as string lists whose position is the channel index, with _A and _B suffixes separating
 * the NETA and NETB groups from the unsuffixed input group.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using DevOperate;
using DevOperate.Interfaces;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Mconsole.Commom.Helper
{
    public class WebDataHelper
    {
        /// <summary>
        /// Sets only the property named by key, to the index-th string of the List&lt;string&gt;
        /// stored under that key. If the key is absent nothing changes. If obj has no public
        /// property of that name, GetProperty returns null and the call throws. The result is true
        /// in every case that does not throw.
        /// </summary>
        public static bool SetValueForKey<T>(T obj, Dictionary<string, object> dict, int index, string key) where T : new()
        {
            if (dict.Keys.Contains(key))
            {
                var property = obj.GetType().GetProperty(key);
                property.SetValue(obj, ((List<string>)dict[key])[index]);
            }
            return true;
        }

        /// <summary>
        /// Copies each dictionary value whose key equals a public property name, assigning the
        /// value unconverted, so its runtime type must fit the property or SetValue throws.
        /// Indexers are filtered out because SetValue without index arguments cannot set them.
        /// </summary>
        public static bool SetValueForKey<T>(T obj, Dictionary<string, object> dict) where T : new()
        {
            var properties = obj.GetType().GetProperties().Where(p => p.GetIndexParameters().Length == 0);
            foreach (var property in properties)
            {
                if (dict.Keys.Contains(property.Name))
                {                    
                    property.SetValue(obj, dict[property.Name]);
                }
            }
            return true;
        }

        /// <summary>
        /// Same matching as the overload above, but restricted to the one property named key; other
        /// matching entries are left alone.
        /// </summary>
        public static bool SetValue<T>(T obj, Dictionary<string, object> dict, string key) where T : new()
        {
            var properties = obj.GetType().GetProperties().Where(p => p.GetIndexParameters().Length == 0);
            foreach (var property in properties)
            {
                if (dict.Keys.Contains(property.Name) && property.Name == key)
                {                    
                    property.SetValue(obj, dict[property.Name]);
                }
            }
            return true;
        }

        /// <summary>
        /// For every property with a matching key, takes element index of that entry's
        /// List&lt;string&gt;, so each matching value must be a List&lt;string&gt; long enough for
        /// the index or the cast or indexer throws.
        /// </summary>
        public static bool SetValueForKey<T>(T obj, Dictionary<string, object> dict, int index) where T : new()
        {
            var properties = obj.GetType().GetProperties().Where(p => p.GetIndexParameters().Length == 0);
            foreach (var property in properties)
            {
                if (dict.Keys.Contains(property.Name))
                {
                    property.SetValue(obj, ((List<string>)dict[property.Name])[index]);
                }
            }
            return true;
        }

        /// <summary>
        /// Assigns the whole dictionary value, not a list element, to the single property named
        /// key.
        /// </summary>
        public static bool SetValueForKey<T>(T obj, Dictionary<string, object> dict, string key) where T : new()
        {
            var properties = obj.GetType().GetProperties().Where(p => p.GetIndexParameters().Length == 0);
            foreach (var property in properties)
            {
                if (dict.Keys.Contains(property.Name) && property.Name == key)
                {                    
                    property.SetValue(obj, dict[property.Name]);
                }
            }
            return true;
        }

        public static bool SetValueForKey<T>(T obj, KeyValuePair<string, object> keyValue, int index, string key = "") where T : new()
        {
            return true;
        }

        /// <summary>
        /// Returns element index of the string[] property named key. Returns null when data is null
        /// or no property has that name; an index outside the array throws.
        /// </summary>
        public static string ObjectToStiring(object data, int index, string key)
        {
            if (data == null)
                return null;
            var properties = data.GetType().GetProperties();
            foreach (var property in properties)
            {
                if (property.Name == key)
                {
                    var stringArr = (string[])property.GetValue(data);
                    return stringArr[index];
                }
            }
            return null;
        }

        /// <summary>
        /// Returns element index from the first property whose type is exactly string[] or
        /// List&lt;string&gt;. GetProperties does not promise an order, so with several such
        /// properties the one chosen is not fixed by this code.
        /// </summary>
        public static string ObjectToStiring(object data, int index)
        {
            if (data == null)
                return null;
            var properties = data.GetType().GetProperties();
            foreach (var property in properties)
            {
                if (property.PropertyType == typeof(string[]))
                {
                    var stringArr = (string[])property.GetValue(data);
                    return stringArr[index];
                }
                if (property.PropertyType == typeof(List<string>))
                {
                    var list = (List<string>)property.GetValue(data);
                    return list[index];
                }
            }
            return null;
        }

        /// <summary>
        /// Builds a new dictionary holding at most one entry: the index-th string of the string[]
        /// property named key.
        /// </summary>
        public static Dictionary<string, object> ObjectToDict(object data, int index, string key)
        {
            if (data == null)
                return null;
            var dict = new Dictionary<string, object>();
            var properties = data.GetType().GetProperties();
            foreach (var property in properties)
            {
                if (property.Name == key)
                    dict.Add(property.Name, ((string[])property.GetValue(data))[index]);
            }
            return dict;
        }

        /// <summary>
        /// Adds into the caller's dictionary and returns that same instance; Add throws if key is
        /// already present. With null data it returns null and leaves dict untouched.
        /// </summary>
        public static Dictionary<string, object> ObjectAddDict(object data, Dictionary<string, object> dict, int index, string key)
        {
            if (data == null)
                return null;
            var properties = data.GetType().GetProperties();
            foreach (var property in properties)
            {
                if (property.Name == key)
                    dict.Add(property.Name, ((string[])property.GetValue(data))[index]);
            }
            return dict;
        }

        /// <summary>
        /// Adds the property's whole value under its name, rather than one element; a key already
        /// in dict makes Add throw.
        /// </summary>
        public static Dictionary<string, object> ObjectToDict(object data, Dictionary<string, object> dict, string key)
        {
            if (data == null)
                return null;
            var properties = data.GetType().GetProperties();
            foreach (var property in properties)
            {
                if (property.Name == key)
                    dict.Add(property.Name, property.GetValue(data));
            }
            return dict;
        }

        /// <summary>
        /// Json.NET leaves nested arrays inside an object-typed dictionary as JArray values, which
        /// is why the handlers read lists through ToStringList.
        /// </summary>
        public static DevArchive PresetJsonToDevArchive(string json)
        {
            var dict = JsonConvert.DeserializeObject<Dictionary<string, object>>(json);
            return DictToPreset(dict);
        }

        /// <summary>
        /// Keys without a map entry are skipped. Handlers receive the full dictionary, so one entry
        /// such as Ch_Name also consumes Ch_Name_A and Ch_Name_B; if those siblings are missing,
        /// the dictionary indexer throws KeyNotFoundException.
        /// </summary>
        public static DevArchive DictToPreset(Dictionary<string, object> dict)
        {
            var preset = new DevArchive();
            foreach (var key in dict.Keys)
            {
                if (ToDevArchiveMap.ContainsKey(key))
                    ToDevArchiveMap[key](preset, key, dict);
            }
            return preset;
        }

        /// <summary>
        /// Builds up to three arrays, one per channel group: key gives INPUT, key + "_A" gives
        /// NETA, key + "_B" gives NETB. Each array's length is the count of that key's
        /// List&lt;string&gt;; a group with an empty list is skipped and its callback is not
        /// called. All three keys must exist and hold List&lt;string&gt; values. Each element is a
        /// fresh T1 filled by the overload that copies the i-th string into the property named by
        /// the key.
        /// </summary>
        private static void CreateObjectForKey<T1,T2>(string key, Dictionary<string, object> dict, Action<Enum_Channel_Type, T1[]> setValueAction)
            where T1 : IAudioData<T2>, new()
            where T2 : new()
        {
            T1[] channels1;
            T1[] channels2;
            T1[] channels3;
            var count = ((List<string>)dict[key]).Count;
            if (count > 0)
            {
                channels1 = new T1[count];
                for (int i = 0; i < count; i++)
                {
                    var temp = new T1();
                    SetValueForKey(temp, dict, i, key);
                    channels1[i] = temp;
                }
                setValueAction(Enum_Channel_Type.INPUT, channels1);
            }
            count = ((List<string>)dict[key + "_A"]).Count;
            if (count > 0)
            {
                channels2 = new T1[count];
                for (int i = 0; i < count; i++)
                {
                    var temp = new T1();
                    SetValueForKey(temp, dict, i, key + "_A");
                    channels2[i] = temp;
                }
                setValueAction(Enum_Channel_Type.NETA, channels2);
            }
            count = ((List<string>)dict[key + "_B"]).Count;
            if (count > 0)
            {
                channels3 = new T1[count];
                for (int i = 0; i < count; i++)
                {
                    var temp = new T1();
                    SetValueForKey(temp, dict, i, key + "_B");
                    channels3[i] = temp;
                }
                setValueAction(Enum_Channel_Type.NETB, channels3);
            }
        }

        /// <summary>
        /// Returns one object per element of the List&lt;string&gt; under key; an empty list yields
        /// an empty result.
        /// </summary>
        private static List<T1> CreateObjectForKey<T1, T2>(string key, Dictionary<string, object> dict)
            where T1 : IAudioData<T2>, new()
            where T2 : new()
        {
            var list = new List<T1>();
            var count = ((List<string>)dict[key]).Count;
            for (int i = 0; i < count; i++)
            {
                var temp = new T1();
                SetValueForKey(temp, dict, i, key);
                list.Add(temp);
            }
            return list;
        }

        /// <summary>
        /// Builds a single object from element index of the list under key.
        /// </summary>
        private static T1 CreateObjectForKey<T1, T2>(string key, int index, Dictionary<string, object> dict)
            where T1 : IAudioData<T2>, new()
            where T2 : new()
        {
            var obj = new T1();
            SetValueForKey(obj, dict, index, key);
            return obj;
        }

        /// <summary>
        /// A List&lt;string&gt; is returned as is; anything else is cast to JArray and converted.
        /// Any other type fails the cast, and a null value throws.
        /// </summary>
        private static List<string> ToStringList(object value)
        {
            return value as List<string> ?? ((JArray)value).ToObject<List<string>>();
        }

        /// <summary>
        /// Stores each non-empty list on its matching property and sets CH_Number to the first
        /// element of the first non-empty list, checked in the order base, _A, _B. Example: Ch_Name
        /// is empty and Ch_Name_A holds ["Mic1","Mic2"], so CH_Name keeps its prior value,
        /// CH_NameNetA gets that list and CH_Number becomes "Mic1". If all three lists are empty,
        /// CH_Number is set to null.
        /// </summary>
        private static void SetChannelName(DevArchive preset, string key, Dictionary<string, object> dict)
        {
            string channel = null;
            var list = ToStringList(dict[key]);
            if (list.Count > 0)
            {
                channel = list[0];
                preset.CH_Name = list;
            }
            list = ToStringList(dict[key + "_A"]);
            if (list.Count > 0)
            {
                if (channel == null)
                    channel = list[0];
                preset.CH_NameNetA = list;
            }
            list = ToStringList(dict[key + "_B"]);
            if (list.Count > 0)
            {
                if (channel == null)
                    channel = list[0];
                preset.CH_NameNetB = list;
            }
            preset.CH_Number = channel;

        }


        private static void SetGain(DevArchive preset, string key, Dictionary<string, object> dict)
        {
        }

        private static void SetHPF(DevArchive preset, string key, Dictionary<string, object> dict)
        {
        }

        private static void SetLPF(DevArchive preset, string key, Dictionary<string, object> dict)
        {
        }

        private static void SetNG(DevArchive preset, string key, Dictionary<string, object> dict)
        {
        }

        private static void SetEXPANDER(DevArchive preset, string key, Dictionary<string, object> dict)
        {
        }

        private static void SetDelay(DevArchive preset, string key, Dictionary<string, object> dict)
        {
        }

        private static void SetCOMP(DevArchive preset, string key, Dictionary<string, object> dict)
        {
        }

        private static void SetLimit(DevArchive preset, string key, Dictionary<string, object> dict)
        {
        }

        private static void SetNGBypass(DevArchive preset, string key, Dictionary<string, object> dict)
        {
        }

        private static void SetBypassExpander(DevArchive preset, string key, Dictionary<string, object> dict)
        {
        }

        private static void SetBypassComp(DevArchive preset, string key, Dictionary<string, object> dict)
        {
        }

        private static void SetBypassLimiter(DevArchive preset, string key, Dictionary<string, object> dict)
        {
        }

        private static void SetBypassPEQ(DevArchive preset, string key, Dictionary<string, object> dict)
        {
        }

        private static void SetBypassFIR(DevArchive preset, string key, Dictionary<string, object> dict)
        {
        }

        private static void SetSin(DevArchive preset, string key, Dictionary<string, object> dict)
        {

        }

        private static void SetPEQ(DevArchive preset, string key, Dictionary<string, object> dict)
        {
        }

        private static void SetDEQ(DevArchive preset, string key, Dictionary<string, object> dict)
        {
        }

        /// <summary>
        /// Maps an incoming top-level JSON key to the handler that fills the DevArchive. Lookups
        /// use the default ordinal comparer, so keys must match case exactly. The field is public
        /// and mutable, so handlers can be added or replaced at run time.
        /// </summary>
        public static Dictionary<string, Action<DevArchive, string, Dictionary<string, object>>> ToDevArchiveMap =
            new Dictionary<string, Action<DevArchive, string, Dictionary<string, object>>>()
            {
                { "Ch_Name", SetChannelName},
                { "Gain",SetGain},
                { "HpfType",SetHPF},
                { "LpfType",SetLPF},
                { "Ng",SetNG},
                { "Expander",SetEXPANDER},
                { "Delay",SetDelay},
                { "Comp",SetCOMP},
                { "Limit",SetLimit},
                { "NgBypass",SetNGBypass},
                { "ExpTypeBypass",SetBypassExpander},
                { "CompTypeBypass",SetBypassComp},
                { "LimTypeBypass",SetBypassLimiter},
                { "PeqTypeBypass",SetBypassPEQ},
                { "FirTypeBypass",SetBypassFIR},
                { "Sin",SetSin},
                { "Peq",SetPEQ},
                { "Deq",SetDEQ},
            };

        /// <summary>
        /// Ordered list of writers run by PresetToDict. Each one adds its own keys to the shared
        /// dictionary, so two writers adding the same key would make Add throw.
        /// </summary>
        public static List<Action<DevArchive, Dictionary<string, object>>> ToDictMap =
            new List<Action<DevArchive, Dictionary<string, object>>>()
            {
                GetChannelName,
                GetGain,
                GetHPF,
                GetLPF,
                GetNG,
                GetEXPANDER,
                GetDelay,
                GetCOMP,
                GetLimit,
                GetNGBypass,
                GetBypassExpander,
                GetBypassComp,
                GetBypassLimiter,
                GetBypassPEQ,
                GetBypassFIR,
                GetSin,
            };

        /// <summary>
        /// Starts from an empty dictionary and lets every ToDictMap writer append its entries in
        /// list order.
        /// </summary>
        public static Dictionary<string, object> PresetToDict(DevArchive preset)
        {
            var dict = new Dictionary<string, object>();
            foreach (var action in ToDictMap)
            {
                action(preset, dict);
            }
            return dict;
        }

        /// <summary>
        /// The two identifiers are added after the writers run; if a writer had already added
        /// either key, Add throws. The return value is the dictionary itself.
        /// </summary>
        public static Dictionary<string, object> DevArchiveToPresetJson(DevArchive devArchive, uint proId, uint FirSamplie)
        {
            var dict = PresetToDict(devArchive);
            dict.Add("proId", proId);
            dict.Add("FirSamplie", FirSamplie);
            return dict;
        }

        private static string GetChannelTypeName(Enum_Channel_Type type)
        {
            switch (type)
            {
                case Enum_Channel_Type.INPUT:
                    return "_";
                case Enum_Channel_Type.NETA:
                    return "_A";
                case Enum_Channel_Type.NETB:
                    return "_B";
                default:
                    throw new Exception("未识别");
            }
        }

        /// <summary>
        /// Writes the three name lists under the same keys that SetChannelName reads, so a
        /// dictionary produced here can be fed back through DictToPreset. The lists are stored by
        /// reference, not copied, so later changes to them show on both sides. CH_Number is not
        /// written; on the way back it is rebuilt from the first non-empty list.
        /// </summary>
        private static void GetChannelName(DevArchive preset, Dictionary<string, object> dict)
        {
            dict.Add("Ch_Name", preset.CH_Name);
            dict.Add("Ch_Name_A", preset.CH_NameNetA);
            dict.Add("Ch_Name_B", preset.CH_NameNetB);
        }

        private static void GetGain(DevArchive preset, Dictionary<string, object> dict)
        {
        }

        private static void GetHPF(DevArchive preset, Dictionary<string, object> dict)
        {
        }

        private static void GetLPF(DevArchive preset, Dictionary<string, object> dict)
        {
        }

        private static void GetNG(DevArchive preset, Dictionary<string, object> dict)
        {
        }

        private static void GetEXPANDER(DevArchive preset, Dictionary<string, object> dict)
        {
        }

        private static void GetDelay(DevArchive preset, Dictionary<string, object> dict)
        {
        }

        private static void GetCOMP(DevArchive preset, Dictionary<string, object> dict)
        {
        }

        private static void GetLimit(DevArchive preset, Dictionary<string, object> dict)
        {
        }

        private static void GetNGBypass(DevArchive preset, Dictionary<string, object> dict)
        {
        }

        private static void GetBypassExpander(DevArchive preset, Dictionary<string, object> dict)
        {
        }

        private static void GetBypassComp(DevArchive preset, Dictionary<string, object> dict)
        {
        }

        private static void GetBypassLimiter(DevArchive preset, Dictionary<string, object> dict)
        {
        }

        private static void GetBypassPEQ(DevArchive preset, Dictionary<string, object> dict)
        {
        }

        private static void GetBypassFIR(DevArchive preset, Dictionary<string, object> dict)
        {
        }

        private static void GetSin(DevArchive preset, Dictionary<string, object> dict)
        {
        }
        private static void GetMIXER(DevArchive preset, Dictionary<string, object> dict)
        {
        }

        private static void ObjectAddDictForIAudioData<T>(Dictionary<string, object> dict, string key, Func<Enum_Channel_Type, IAudioData<T>[]> getDataFunc)
        {
        }

        /// <summary>
        /// Passes each element's array position as its channel index, so the values appended to
        /// every list line up by index.
        /// </summary>
        private static bool ObjectAddDictForIAudioData<T>(IAudioData<T>[] obj, Dictionary<string, object> dict, string key)
        {
            for (int i = 0; i < obj.Length; i++)
            {
                ObjectAddDictForIAudioData(obj[i], dict, key, i);
            }
            return true;
        }

        /// <summary>
        /// For each property of obj.Info, finds the first dictionary entry whose key starts with
        /// key and whose remainder equals the property name, then appends that property's text for
        /// this index. Example: key "Peq_" and property "Freq" match the entry "Peq_Freq". The
        /// lists must already exist in dict, because values are only appended; calling this in
        /// index order 0..n-1 keeps list position equal to channel index.
        /// </summary>
        private static bool ObjectAddDictForIAudioData<T>(IAudioData<T> obj, Dictionary<string, object> dict, string key, int index)
        {
            var properties = obj.Info.GetType().GetProperties();
            foreach (var property in properties)
            {
                foreach (var keyValue in dict)
                {
                    // string[] entries are skipped before the cast below; every other value in
                    // dict must be a List<string>, even for keys that would not match, or the cast
                    // throws.
                    if (keyValue.Value is string[])
                    {
                        continue;
                    }
                    var list = (List<string>)keyValue.Value;
                    if (keyValue.Key.IndexOf(key) == 0 && keyValue.Key.Substring(key.Length) == property.Name)
                    {
                        list.Add(obj.Info.ToString(index, property.Name));
                        // Stops at the first matching key, so each property adds exactly one value
                        // per call.
                        break;
                    }
                    continue;
                }
            }
            return true;
        }

        public WebDataHelper()
        {
        }
    }
}
