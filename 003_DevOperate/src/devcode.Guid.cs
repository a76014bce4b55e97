namespace DevOperate
{
    /// <summary>
    /// A device named by its guid, the way the device-management API names it; the guid is not
    /// part of the block on the wire (it carries no ByteData).
    /// </summary>
    public partial class devcode
    {
        public devcode()
        {
        }

        public devcode(string guid)
        {
            devGuid = guid;
        }

        public string devGuid { get; set; }
    }
}
