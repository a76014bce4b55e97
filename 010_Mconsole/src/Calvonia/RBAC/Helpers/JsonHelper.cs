/*
 * Thin wrappers over Newtonsoft.Json. Serialize writes indented text, and Deserialize uses default
 * settings, so JSON "null" gives default(T).
 */
using Newtonsoft.Json;

namespace Calvonia.RBAC.Helpers
{
    /// <summary>
    /// JSON序列化
    /// </summary>
    public static class JsonHelper
    {
        public static string Serialize(object value)
        {
            return JsonConvert.SerializeObject(value, Formatting.Indented);
        }

        public static T Deserialize<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }
    }
}
