/*
 * Turns one object or a list of objects into CSV text by reflecting over their public properties.
 * A header row of property names is written first, then one row per object, where each cell is the
 * property's ToString value, quoted where needed. Both Export overloads build the text in a
 * StringBuilder through objToStrConvert and GetModelProperts, then pass the path, the name and the
 * buffer to CreateCsvFile. A shared instance is exposed through Info.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

namespace AppHelper
{
    /// <summary>
    /// csv格式数据文件操作工具类
    /// </summary>
    public partial class CSVHelper
    {
        /// <summary>
        /// 初始化
        /// </summary>
        public static CSVHelper Info = new CSVHelper();
        /// <summary>
        /// 构造函数
        /// </summary>
        public CSVHelper() { }
        #region 导出到文件 
        /// <summary>
        /// 创建单个T对象数据csv文件
        /// </summary>
        /// <typeparam name="T">对象类型</typeparam>
        /// <param name="filePath">文件存放路径 如：Resources/Customers.csv</param>
        /// <param name="fileName">文件名称  如：客户数据.csv</param>
        /// <param name="data">要导出的源数据</param>
        public void Export<T>(string filePath, string fileName, T data)
        {
            // 组织数据
            StringBuilder csvData = new StringBuilder();
            // The header and the row both come from the runtime type's properties, so an object
            // passed as a base-typed T still gets all of its own columns. A null data fails at
            // GetType.
            csvData.AppendLine(string.Join(",", GetModelProperts(data).Select(n => n.Name).ToArray()));
            csvData.AppendLine(objToStrConvert(data));
            CreateCsvFile(filePath, fileName, csvData);
        }
        /// <summary>
        /// 创建批量对象数据csv文件
        /// </summary>
        /// <typeparam name="T">泛型类型</typeparam>
        /// <param name="filePath">文件存放路径 如：Resources/Customers.csv</param>
        /// <param name="fileName">文件名称  如：客户数据.csv</param>
        /// <param name="data">要导出的源数据</param>
        public void Export<T>(string filePath, string fileName, List<T> data)
        {
            // 组织数据
            StringBuilder csvData = new StringBuilder();
            // An empty list has no instance to inspect, so the header falls back to typeof(T)'s
            // properties and the file holds only that header line.
            csvData.AppendLine(string.Join(",", (data.Count > 0 ? GetModelProperts(data[0]) : typeof(T).GetProperties()).Select(n => n.Name).ToArray()));
            var strdata = objToStrConvert(data);
            foreach (var datarow in strdata)
            {
                csvData.AppendLine(datarow);
            }
            CreateCsvFile(filePath, fileName, csvData);
        }
        #endregion
        #region 辅助方法
        /// <summary>
        /// ToString转换
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="model"></param>
        /// <returns></returns>
        private string objToStrConvert<T>(T model)
        {
            List<string> strArray = new List<string>();
            PropertyInfo[] props = GetModelProperts(model);
            foreach (var prop in props)
            {
                var val = prop.GetValue(model, null);
                var str = val == null ? string.Empty : val.ToString();
                // A cell holding a comma, a quote or a line break is wrapped in quotes with inner
                // quotes doubled, so He said "hi" becomes "He said ""hi""" and stays one field. A
                // null value becomes an empty cell.
                if (str.IndexOfAny(new[] { ',', '"', '\r', '\n' }) >= 0)
                    str = "\"" + str.Replace("\"", "\"\"") + "\"";
                strArray.Add(str);
            }
            return string.Join(",", strArray.ToArray());
        }
        private string[] objToStrConvert<T>(List<T> data)
        {
            List<string> strlist = new List<string>();
            foreach (var item in data)
            {
                // Each item is converted using its own runtime type's properties.
                strlist.Add(objToStrConvert(item));
            }
            return strlist.ToArray();
        }
        /// <summary>
        /// 获取模型属性数组
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="model"></param>
        /// <returns></returns>
        private PropertyInfo[] GetModelProperts<T>(T model)
        {
            return model.GetType().GetProperties();
        }
        #endregion
    }
}
