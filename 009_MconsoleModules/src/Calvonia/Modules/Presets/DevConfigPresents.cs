using Mconsole.Commom.Interface;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace Calvonia.Modules
{
    /// <summary>
    /// One device preset as a file: name, description, date, its data, time, centre and the
    /// device it came from.
    /// </summary>
    public class DevConfigPresents
    {
        public static Dictionary<string, PropertyInfo> PropertyDic { get; } = typeof(DevConfigPresents).GetProperties(BindingFlags.Public | BindingFlags.Instance).ToDictionary(p => p.Name);

        public string Name { get; set; }
        public string Describe { get; set; }
        public string DateTime { get; set; }
        public double[] Data { get; set; }
        public double ExposureTime { get; set; }
        public double? SpectralCenterValue { get; set; }
        public string Identifier { get; set; }
    }

    /// <summary>
    /// Reads the fields of a preset file into a preset.
    /// </summary>
    public class Deserializer
    {
        private readonly SerializeRecord.Presets.DevConfigPresetsTokenParser _parser;

        public Deserializer(SerializeRecord.Presets.DevConfigPresetsTokenParser parser)
        {
            _parser = parser;
        }

        public object MainObject { get; private set; }

        public Dictionary<string, object> Read(byte[] data)
        {
            Dictionary<string, object> fields = _parser.Parse(data);
            MainObject = fields == null ? null : JsonConvert.DeserializeObject<DevConfigPresents>(JsonConvert.SerializeObject(fields));
            return fields;
        }
    }

    public static class Utilities
    {
        private static readonly Dictionary<string, string> Strings = new Dictionary<string, string>
        {
            ["PresetNameX"] = "DevicePreset",
            ["PresetExtension"] = ".dpst",
            ["PackageExtension"] = ".db",
            ["PresetPackNameX"] = "DevicePresets",
            ["DevCfgFileDirectory"] = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments),
            ["DevCurveAvgDataExportDirectory"] = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments),
            ["FunctionExport"] = "导出",
        };

        /// <summary>
        /// A text of the device preset window by key (the key itself when it has none).
        /// </summary>
        public static string GetStringFormRes(string key) => Strings.TryGetValue(key, out string text) ? text : key;

        /// <summary>
        /// Checks each field of the object through the handler; the first refusal, or null.
        /// </summary>
        public static string SerializeParseEnumerator(object obj, Dictionary<string, PropertyInfo> fields, SerializeRecord.Presets.DevConfigPresentsFieldExportHandler handler)
        {
            foreach (KeyValuePair<string, PropertyInfo> field in fields)
            {
                string refused = handler.Check(field.Key, field.Value.GetValue(obj));
                if (!string.IsNullOrEmpty(refused))
                    return refused;
            }
            return null;
        }

        /// <summary>
        /// Reads the data into the deserializer's object, each known field checked through the
        /// handler; the first refusal, or null.
        /// </summary>
        public static string UnSerializeParseEnumerator(byte[] data, Deserializer deserializer, Dictionary<string, PropertyInfo> fields, SerializeRecord.Presets.DevConfigPresentsFieldImportHandler handler)
        {
            Dictionary<string, object> read = deserializer.Read(data);
            if (read == null)
                return "文件格式错误";
            foreach (KeyValuePair<string, object> field in read)
            {
                string refused = fields.ContainsKey(field.Key) ? handler.Check(field.Key, field.Value) : $"{field.Key}不可用";
                if (!string.IsNullOrEmpty(refused))
                    return refused;
            }
            return null;
        }
    }

    [Flags]
    public enum ACK : uint
    {
        None = 0,
        DevConfigFrameType = 1,
    }

    /// <summary>
    /// A preset file: its type word, then its data.
    /// </summary>
    public class ConfigDataFrame
    {
        public ACK Type { get; set; }
        public byte[] DataPack { get; set; } = new byte[0];
    }

    public static class IoHelper
    {
        /// <summary>
        /// Writes the text as a device configuration file; the bytes written.
        /// </summary>
        public static int SaveFileX(string path, string text)
        {
            byte[] data = Encoding.UTF8.GetBytes(text ?? string.Empty);
            if (data.Length == 0)
                return 0;
            using (BinaryWriter w = new BinaryWriter(File.Create(path)))
            {
                w.Write((uint)ACK.DevConfigFrameType);
                w.Write(data);
            }
            return data.Length + 4;
        }

        public static ConfigDataFrame OpenFileX(string path)
        {
            byte[] all = File.ReadAllBytes(path);
            if (all.Length < 4)
                return new ConfigDataFrame();
            return new ConfigDataFrame { Type = (ACK)BitConverter.ToUInt32(all, 0), DataPack = all.Skip(4).ToArray() };
        }

        public static void Quit()
        {
            System.Windows.Application.Current?.Shutdown();
        }
    }
}

namespace Calvonia.Modules.SerializeRecord.Presets
{
    /// <summary>
    /// Parses a preset file's data (JSON text) into its fields.
    /// </summary>
    public class DevConfigPresetsTokenParser
    {
        public Dictionary<string, object> Parse(byte[] data)
        {
            try
            {
                return JsonConvert.DeserializeObject<Dictionary<string, object>>(Encoding.UTF8.GetString(data));
            }
            catch (JsonException)
            {
                return null;
            }
        }
    }

    /// <summary>
    /// A preset's fields leave the program only while the verifier accepts this software.
    /// </summary>
    public class DevConfigPresentsFieldExportHandler
    {
        private readonly ICustomerVerify _verify;

        public DevConfigPresentsFieldExportHandler(ICustomerVerify verify)
        {
            _verify = verify;
        }

        public string Check(string field, object value) => _verify.IsLogin ? null : $"{field}不可用";
    }

    /// <summary>
    /// A preset's fields come in only while the verifier accepts this software.
    /// </summary>
    public class DevConfigPresentsFieldImportHandler
    {
        private readonly ICustomerVerify _verify;

        public DevConfigPresentsFieldImportHandler(ICustomerVerify verify)
        {
            _verify = verify;
        }

        public string Check(string field, object value) => _verify.IsLogin ? null : $"{field}不可用";
    }
}
