/*
 * Writes CSV text to one file, creating the folder first and replacing any existing file of that
 * name.
 */
using System.IO;
using System.Text;

namespace AppHelper
{
    public partial class CSVHelper
    {
        /// <summary>
        /// 写出csv文件(UTF-8 带BOM，Excel 可直接打开中文)
        /// </summary>
        private void CreateCsvFile(string filePath, string fileName, StringBuilder csvData)
        {
            if (!string.IsNullOrEmpty(filePath))
                Directory.CreateDirectory(filePath);
            // A null or empty filePath puts the file under the current directory.
            File.WriteAllText(Path.Combine(filePath ?? "", fileName), csvData.ToString(), new UTF8Encoding(true));
        }
    }
}
