/*
 * Holds one static, process-wide string per named device model; none has an initializer, so each
 * reads null until some code assigns it.
 */
namespace DevOperate
{
    public class DevDefParmTable
    {
        public static string DA3013A;
        public static string DA3013B;
        public static string DA3022A;
        public static string DA3022B;
        public static string DA3024A;
        public static string DA3024B;
        public static string DA3044;
        public static string DA3046;
        public static string DA3048;
        public static string DA3088;
    }
}
