/*
 * Base record with an id, creator and updater fields and an isdelete flag, inherited by
 * FunctionConfiguration.
 */
using System;

namespace Mconsole.Commom.Models.Database
{
    public class DatabaseModel
    {
        public string id { get; set; }
        public string create_by { get; set; }
        /// <summary>
        /// Nullable, so an unset date stays null instead of DateTime.MinValue.
        /// </summary>
        public DateTime? create_date { get; set; }
        public string update_by { get; set; }
        public DateTime? update_date { get; set; }
        public int isdelete { get; set; }
    }
}
