namespace DevOperate
{
    public partial class ProWorkMode
    {
        /// <summary>The work modes a mixer runs in, by their mode number (WorkMode.Mode 0 to 3).</summary>
        public static ProWorkMode Local => Of(0);
        public static ProWorkMode Log => Of(1);
        public static ProWorkMode Dlog => Of(2);
        public static ProWorkMode DC820 => Of(3);

        private static ProWorkMode Of(uint mode) => new ProWorkMode { WorkMode = new WorkMode { Mode = mode } };
    }
}
