/*
 * Extends DatabaseModel with one function configuration record, so each instance also carries the
 * inherited id, creator, updater and isdelete fields; the added members are plain settable
 * properties with no logic or validation.
 */
namespace Mconsole.Commom.Models.Database
{
    public class FunctionConfiguration : DatabaseModel
    {
        public int device_code { get; set; }
        public string function_code { get; set; }
        public string function_name { get; set; }
        public int title_color { get; set; }
        public int function_type { get; set; }
        public string view_path { get; set; }
        public string process_name { get; set; }
        public string process_path { get; set; }
        public int Process_count { get; set; }
        public int index { get; set; }
        public string link_Key { get; set; }
        public string remarks { get; set; }
        public int show_line { get; set; }
    }
}
