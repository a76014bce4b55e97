/*
 * Turns an EQ preset model into indented JSON text and back again with Newtonsoft.Json, using
 * default serializer settings in both directions.
 */
using DevOperate;
using Mconsole.Commom.Interface;
using Newtonsoft.Json;
using System.Runtime.CompilerServices;

namespace Mconsole.Commom.Services
{
    /// <summary>
    /// EQ预设
    /// </summary>
    public class EQPresetSevice : IEQPreset
    {

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EQPresetModel DictStringToObjece(string json) {
            EQPresetModel data = JsonConvert.DeserializeObject<EQPresetModel>(json);
            return data;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string ObjeceToDictString(EQPresetModel data) {
            // Formatting.Indented writes each property on its own line.
            string json = JsonConvert.SerializeObject(data, Formatting.Indented);
            return json;
        }
    }
}
