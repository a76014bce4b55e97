namespace DevOperate
{
    public partial class DataFrame
    {
        /// <summary>
        /// A frame over the given bytes, whole.
        /// </summary>
        public static DataFrame ParseFrom(byte[] bytes)
        {
            return new DataFrame { Data = bytes ?? new byte[0], Offset = 0, Size = bytes?.Length ?? 0 };
        }
    }
}
