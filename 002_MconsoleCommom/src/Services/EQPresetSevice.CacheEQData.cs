/*
 * Converts EQ preset models to and from JSON through the CacheEQData type. Reading deserialises
 * into CacheEQData and then casts to EQPresetModel; writing casts first and then serialises.
 */
using DevOperate;
using DevOperate.Operate;
using Mconsole.Commom.Interface;
using Mconsole.Commom.Util;
using MCore.Commom.Files;
using Newtonsoft.Json;


namespace  Mconsole.Commom.Services
{
    public class EQPresetSevice:IEQPreset
    {
     

        public EQPresetModel DictStringToObjece(string json)
        {
            try
            {
                var data = JsonConvert.DeserializeObject<CacheEQData>(json);
                return (EQPresetModel) data;
            }
            catch 
            {
                // Any failure, whether malformed JSON or a failed conversion, comes back as null
                // instead of an exception.
                return null;
            }
        }
      
        public string ObjeceToDictString(DevOperate.EQPresetModel data)
        {
            try
            {
                CacheEQData model = (CacheEQData)data;
                var jsonStr = JsonConvert.SerializeObject(model);
                return jsonStr;
            }
            catch
            {

                return null;
            }
        }
    }
}
