using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AppHelper;
using DevOperate;
using Mconsole.Commom.DAL;
using Mconsole.Commom.Models.Database;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Mconsole.Common
{
    /// <summary>
    /// The program's own storage at start-up: the default parameters (AppKeyValue.json), the
    /// theme store (ThemeDataBase.db), system.db with the module and parameter rows read from the
    /// device definition files, and those files themselves.
    /// </summary>
    public static class Dbase
    {
        private const string DefaultParamFile = "AppKeyValue.json";

        /// <summary>Folder of the program's data files; the program's own folder unless a caller points it elsewhere.</summary>
        public static string DataPath { get; set; } = AppDomain.CurrentDomain.BaseDirectory;

        /// <summary>The RS485 interface's Modbus settings read by <see cref="GetComInterface"/>.</summary>
        public static Dictionary<string, string> ComInterface { get; private set; } = new Dictionary<string, string>();

        private static string FullPath(string name) => Path.Combine(DataPath, name);

        public static bool DBExist(string dbName) => File.Exists(FullPath(dbName));

        /// <summary>Copies the database to the given folder, or to Backup\ beside it with a time stamp when none is given.</summary>
        public static void DataBasebBackup(string dbName, string backupPath)
        {
            string folder = string.IsNullOrEmpty(backupPath) ? FullPath("Backup") : backupPath;
            Directory.CreateDirectory(folder);
            string target = Path.Combine(folder, Path.GetFileNameWithoutExtension(dbName) + "_" + DateTime.Now.ToString("yyyyMMddHHmmssfff") + Path.GetExtension(dbName));
            File.Copy(FullPath(dbName), target, true);
        }

        /// <summary>Creates the tables of system.db that are missing.</summary>
        public static void ChkDB(string dbName)
        {
            var db = new SqliteCtrl(FullPath(dbName));
            try
            {
                db.Connection.CreateTable<ModIndexModel>();
                db.Connection.CreateTable<ParamModel>();
            }
            finally
            {
                db.Close();
            }
        }

        /// <summary>
        /// Fills the device store's function table (the device home screen's bars and tiles) from
        /// Device\FunctionConfiguration.json, and its channel function table (the total gain panel's
        /// functions) from Device\ChannelFunction.json, and its type table (the raw-frame page's
        /// controller kinds) from Device\TypeModel.json, each when it has no rows.
        /// </summary>
        public static void ChkFunctionTable()
        {
            if (new FunctionDAL().GetData().Count == 0)
                BaseDAL.BatchInsert(BaseDAL.DataDBName, ReadRows<FunctionConfiguration>(FullPath(Path.Combine("Device", "FunctionConfiguration.json"))));
            if (BaseDAL.GetData<ChannelFunction>(BaseDAL.DataDBName, nameof(ChannelFunction)).Count == 0)
                BaseDAL.BatchInsert(BaseDAL.DataDBName, ReadRows<ChannelFunction>(FullPath(Path.Combine("Device", "ChannelFunction.json"))));
            if (new TypeListDAL().GetData().Count == 0)
                BaseDAL.BatchInsert(BaseDAL.DataDBName, ReadRows<TypeModel>(FullPath(Path.Combine("Device", "TypeModel.json"))));
        }

        public static AppKeyValue Get_DefaultParam()
        {
            string file = FullPath(DefaultParamFile);
            if (!File.Exists(file)) return new AppKeyValue();
            return JsonConvert.DeserializeObject<AppKeyValue>(File.ReadAllText(file)) ?? new AppKeyValue();
        }

        public static void Set_DefaultParam(AppKeyValue value)
        {
            File.WriteAllText(FullPath(DefaultParamFile), JsonConvert.SerializeObject(value, Formatting.Indented));
        }

        /// <summary>The enabled theme of the theme store, or null when none is enabled.</summary>
        public static Themes_DB GetTheme()
        {
            return new ThemesDAL().GetData().FirstOrDefault(t => t.enable == 1);
        }

        /// <summary>The first parameter of the enabled theme, or null.</summary>
        public static ThemeParameter_DB GetThemeParamlist()
        {
            var theme = GetTheme();
            return theme == null ? null : new ThemeParameterDAL().GetData(theme.theme_code).FirstOrDefault();
        }

        /// <summary>
        /// Reads every device definition of a folder: each *.json file holding one definition
        /// object with its Type. Module and parameter row files (arrays) and the interface file
        /// are skipped. An absent folder gives none.
        /// </summary>
        public static List<DeviceModel> GetDeviceFromFile(string folder)
        {
            var list = new List<DeviceModel>();
            if (!Directory.Exists(folder)) return list;
            foreach (string file in Directory.GetFiles(folder, "*.json").OrderBy(f => f))
            {
                var token = JToken.Parse(File.ReadAllText(file));
                if (token is JObject obj && obj["Type"] != null)
                    list.Add(obj.ToObject<DeviceModel>());
            }
            return list;
        }

        /// <summary>Reads the RS485 interface's Modbus settings (name/value pairs) into <see cref="ComInterface"/>.</summary>
        public static void GetComInterface(string file)
        {
            ComInterface = File.Exists(file)
                ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(file))
                : new Dictionary<string, string>();
        }

        /// <summary>Stores the module rows of a module file in system.db under its key.</summary>
        public static void getModParamFromFile(string key, string path)
        {
            var rows = ReadRows<ModIndexModel>(path);
            rows.ForEach(r => { r.Key = key; r.Path = path; });
            Store(rows, "ModIndexModel", key);
        }

        /// <summary>Stores the Modbus parameter rows of a parameter file in system.db under its key.</summary>
        public static void getModbusParamFromFile(string key, string path)
        {
            var rows = ReadRows<ParamModel>(path);
            rows.ForEach(r => { r.Key = key; r.Path = path; });
            Store(rows, "ParamModel", key);
        }

        /// <summary>Module and parameter files are named relative to the device definition folders.</summary>
        private static List<T> ReadRows<T>(string path)
        {
            string file = new[] { path, FullPath(Path.Combine("Device", "Ethernet", path)), FullPath(Path.Combine("Device", "Rs485", path)),
                                  FullPath(@"Device\Ethernet\" + path), FullPath(@"Device\Rs485\" + path) }.FirstOrDefault(File.Exists)
                ?? throw new FileNotFoundException("Device file not found", path);
            return JsonConvert.DeserializeObject<List<T>>(File.ReadAllText(file)) ?? new List<T>();
        }

        private static void Store<T>(List<T> rows, string table, string key)
        {
            var db = new SqliteCtrl(FullPath("system.db"));
            try
            {
                db.Connection.CreateTable<T>();
                db.Connection.RunInTransaction(() =>
                {
                    db.Connection.Execute($"DELETE FROM {table} WHERE Key = ?", key);
                    db.Connection.InsertAll(rows);
                });
            }
            finally
            {
                db.Close();
            }
        }
    }
}
