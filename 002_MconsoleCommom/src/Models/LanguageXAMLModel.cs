/*
 * Data holder carrying a single language setting as a string.
 */
namespace  Mconsole.Commom.Models
{
    public class LanguageXAMLModel
    {
        /// <summary>
        /// 语言
        /// </summary>
        public string Language { get; set; }

    }
}
