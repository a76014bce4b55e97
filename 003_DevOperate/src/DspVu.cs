/*
 * Carries one meter reading: a float level and an unsigned limit value.
 */
namespace DevOperate
{
    public class DspVu
    {
        public float Level { get; set; }

        public uint Limited { get; set; }
    }
}
