namespace DevOperate
{
    /// <summary>
    /// The customer IDs the program runs with and the kind of device software it serves; the
    /// customer ID page reads them and its settings cache keeps them.
    /// </summary>
    public static class Global
    {
        public static Enum_Device_Type SoftwareDevice { get; set; } = Enum_Device_Type.MC;

        public static string SoftwareCustomerID { get; set; } = "";

        public static string DevicesCustomerID { get; set; } = "";
    }
}
