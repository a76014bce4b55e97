/*
 * Process-wide registry of NavigationService instances keyed by string, created empty in the
 * static constructor.
 */
using System.Collections.Generic;

namespace Mconsole.Modules.Models.Meeting
{
   public static  class MeetingNavigableDic
    {

        public static Dictionary<string, NavigationService> nslist;

        static MeetingNavigableDic()
        {
            nslist = new Dictionary<string, NavigationService>();

        }
    }
}
