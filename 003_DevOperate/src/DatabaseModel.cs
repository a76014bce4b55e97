/*
 * Carries the common row fields: a string id, creator and updater with nullable timestamps, and an
 * integer delete flag.
 */
using SQLite;
using System;

namespace DevOperate
{
    public class DatabaseModel
    {
        public string id { get; set; }
        public string create_by { get; set; }
        public DateTime? create_date { get; set; }
        public string update_by { get; set; }
        public DateTime? update_date { get; set; }
        public int isdelete { get; set; }
    }
}
