namespace AppHelper.Helpers
{
    public static class DevUtils
    {
        /// <summary>A board's name from its number (from 1): "CH1", "CH2", ...</summary>
        public static string GetName(int devIndex)
        {
            return "CH" + devIndex;
        }
    }
}
