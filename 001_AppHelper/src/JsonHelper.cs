/*
 * Validates JSON text and deep-merges several JSON objects into one, with later inputs winning.
 * The string entry points parse each input into a JObject, silently drop those that fail, and pass
 * the rest, in order, to MergeJObjects. MergeJObjects folds each one into a fresh empty result
 * through the recursive MergeJObject.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;

namespace AppHelper
{
    public class JsonHelper
    {
        /// <summary>
        /// 验证字符串是否为有效的JSON格式
        /// </summary>
        /// <param name="jsonString">要验证的字符串</param>
        /// <returns>是否为有效的JSON</returns>
        public static bool IsValidJson(string jsonString)
        {
            // Null, empty or whitespace-only text is rejected before parsing.
            if (string.IsNullOrWhiteSpace(jsonString))
                return false;

            // JToken.Parse accepts any JSON value, so a bare 42 or a quoted string also counts as
            // valid.
            try
            {
                // 尝试将字符串解析为JToken（支持JSON对象和数组）
                JToken.Parse(jsonString);
                return true;
            }
            catch (JsonReaderException)
            {
                // 解析失败，不是有效的JSON
                return false;
            }
            catch (Exception)
            {
                // 其他异常也视为无效JSON
                return false;
            }
        }

        /// <summary>
        /// 合并多个JSON字符串
        /// </summary>
        public static string MergeJsonStringsToString(IEnumerable<string> jsonStrings)
        {
            var jObjects = new List<JObject>();

            foreach (var json in jsonStrings)
            {
                try
                {
                    // JObject.Parse accepts only an object at the top level, so arrays, bare
                    // values and malformed text are all skipped.
                    var obj = JObject.Parse(json);
                    jObjects.Add(obj);
                }
                catch
                {
                    // 忽略解析失败的字符串
                }
            }

            // The merged object is returned as JSON text.
            return MergeJObjects(jObjects.ToArray())?.ToString();
        }

        /// <summary>
        /// 合并多个JSON字符串
        /// </summary>
        public static JObject MergeJsonStrings(params string[] jsonStrings)
        {
            var jObjects = new List<JObject>();

            foreach (var json in jsonStrings)
            {
                try
                {
                    var obj = JObject.Parse(json);
                    jObjects.Add(obj);
                }
                catch
                {
                    // 忽略解析失败的字符串
                }
            }

            return MergeJObjects(jObjects.ToArray());
        }

        /// <summary>
        /// 合并多个JSON字符串（集合版本）
        /// </summary>
        public static JObject MergeJsonStrings(IEnumerable<string> jsonStrings)
        {
            // The collection is copied to an array and handled by the params overload.
            return MergeJsonStrings(jsonStrings.ToArray());
        }

        /// <summary>
        /// 合并两个JObject，后者覆盖前者的相同属性
        /// </summary>
        /// <param name="target">目标对象</param>
        /// <param name="source">源对象</param>
        private static void MergeJObject(JObject target, JObject source)
        {
            foreach (var sourceProperty in source.Properties())
            {
                // The merge recurses only when both sides hold objects; in every other case the
                // target value is replaced, so arrays are replaced, not concatenated. Merging
                // {"a":{"x":1,"y":2}} with {"a":{"y":3},"b":[1]} gives
                // {"a":{"x":1,"y":3},"b":[1]}.
                var targetProperty = target.Property(sourceProperty.Name);

                // 如果两个属性都是对象，递归合并
                if (targetProperty?.Value is JObject targetObj &&
                    sourceProperty.Value is JObject sourceObj)
                {
                    MergeJObject(targetObj, sourceObj);
                }
                // 如果源是对象但目标不是对象，或者目标不存在，直接覆盖
                else if (targetProperty == null || !(targetProperty.Value is JObject))
                {
                    target[sourceProperty.Name] = sourceProperty.Value;
                }
                // 其他情况（目标是对象但源不是对象），直接覆盖
                else
                {
                    target[sourceProperty.Name] = sourceProperty.Value;
                }
            }
        }

        /// <summary>
        /// 合并多个JObject对象
        /// </summary>
        public static JObject MergeJObjects(params JObject[] jObjects)
        {
            // No input gives an empty object rather than null. Null entries are skipped, and each
            // remaining object overrides the ones before it.
            if (jObjects == null || jObjects.Length == 0)
                return new JObject();

            var result = new JObject();

            foreach (var jObj in jObjects)
            {
                if (jObj != null)
                {
                    MergeJObject(result, jObj);
                }
            }

            return result;
        }
    }
}
