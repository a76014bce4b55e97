/*
 * Checks whether JSON text or a stream contains a property with a given name. It reads tokens one
 * at a time and stops at the first match instead of building a document.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace AppHelper
{
    public class OptimizedJsonNetChecker
    {
        private static readonly JsonSerializer _serializer = new JsonSerializer();

        /// <summary>
        /// 快速检查JSON字符串是否包含指定属性（不解析完整JSON）
        /// </summary>
        public static bool HasPropertyFast(string json, string propertyName)
        {
            // Blank JSON or a blank name returns false without reading.
            if (string.IsNullOrWhiteSpace(json) || string.IsNullOrWhiteSpace(propertyName))
                return false;

            using (StringReader stringReader = new StringReader(json))
            using (JsonTextReader jsonReader = new JsonTextReader(stringReader))
            {
                try
                {
                    while (jsonReader.Read())
                    {
                        // Property names match at any nesting depth and without regard to case, so
                        // "id" finds "ID" inside a nested object.
                        if (jsonReader.TokenType == JsonToken.PropertyName &&
                            string.Equals(jsonReader.Value.ToString(), propertyName, StringComparison.OrdinalIgnoreCase))
                        {
                            return true;
                        }
                    }
                    return false;
                }
                catch
                {
                    // A read error counts as not found. Because reading stops at the first match,
                    // text that is malformed only after the match still returns true.
                    return false;
                }
            }
        }

        /// <summary>
        /// 异步检查流中的JSON是否包含指定属性
        /// </summary>
        public static async Task<bool> HasPropertyAsync(Stream stream, string propertyName)
        {
            // Disposing the StreamReader also closes the caller's stream, so that stream cannot be
            // reused afterwards.
            using (StreamReader streamReader = new StreamReader(stream))
            using (JsonTextReader jsonReader = new JsonTextReader(streamReader))
            {
                try
                {
                    // Same token scan as HasPropertyFast, read asynchronously. The name is not
                    // checked here, and a null name never matches.
                    while (await jsonReader.ReadAsync())
                    {
                        if (jsonReader.TokenType == JsonToken.PropertyName &&
                            string.Equals(jsonReader.Value.ToString(), propertyName, StringComparison.OrdinalIgnoreCase))
                        {
                            return true;
                        }
                    }
                    return false;
                }
                catch
                {
                    return false;
                }
            }
        }
    }
}
