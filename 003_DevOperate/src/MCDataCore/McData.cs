namespace DevOperate.MCDataCore
{
    /// <summary>
    /// Data the controller pages share; IWPSN is the controller's address code.
    /// </summary>
    public class McData
    {
        public static McData Instance { get; } = new McData();

        public string IWPSN { get; set; } = "";
    }
}
