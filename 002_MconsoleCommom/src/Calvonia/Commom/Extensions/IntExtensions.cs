namespace Calvonia.Commom.Extensions
{
    public static class IntExtensions
    {
        /// <summary>
        /// Upper-case hex, at least two digits, e.g. 10 gives "0A".
        /// </summary>
        public static string ToHex(this int value)
        {
            return value.ToString("X2");
        }
    }
}
