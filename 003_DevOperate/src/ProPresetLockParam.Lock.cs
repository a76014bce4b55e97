namespace DevOperate
{
    public partial class ProPresetLockParam
    {
        /// <summary>What a lock holds: input 1, output 2, routing 4, added up.</summary>
        public byte Lockmodel { get; set; }

        /// <summary>How many preset slots the lock covers (slots 0 to Count - 1).</summary>
        public byte Count { get; set; }

        /// <summary>How long each slot's answer is waited for, in ms.</summary>
        public int Send_waitTime { get; set; }
    }
}
