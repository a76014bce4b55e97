namespace DevOperate
{
    public partial class DevMess
    {
        /// <summary>
        /// Key of the device's DevRelatedInfo, which the amplifier panels look up.
        /// </summary>
        public string DevGuid { get; set; }
    }
}
