/*
 * Loads and saves an AMPConfigModel as indented JSON text through Json.NET, and Info holds one
 * shared instance for callers to use.
 */
using AppHelper;
using Newtonsoft.Json;
using System;
using System.IO;
using TeltaRex.Model;

namespace TeltaRex.Helper
{
    /// <summary>
    /// Reads and writes an amplifier's settings as a .Am file (JSON text).
    /// </summary>
    public class AMPFileHelper
    {
        public static AMPFileHelper Info { get; } = new AMPFileHelper();

        public AMPConfigModel Import(string path)
        {
            // Replace makes Json.NET build new objects and collections instead of filling the ones
            // the model's constructor created, so defaults are not merged with file data. Read and
            // parse errors reach the caller.
            return JsonConvert.DeserializeObject<AMPConfigModel>(File.ReadAllText(path), new JsonSerializerSettings { ObjectCreationHandling = ObjectCreationHandling.Replace });
        }

        public bool Export(AMPConfigModel model, string path)
        {
            try
            {
                File.WriteAllText(path, JsonConvert.SerializeObject(model, Formatting.Indented));
                return true;
            }
            catch (Exception ex)
            {
                LogHelper.Info.AddLogStr(ex, LogLevel.Error);
                return false;
            }
        }
    }
}
