namespace PeltaNix
{
    /// <summary>
    /// Looks for the HID device with VendorId/ProductId (and PreferredInterface) and keeps it
    /// opened as SpecifiedDevice, or null when it is not present.
    /// </summary>
    public class UsbHidPort
    {
        public int VendorId { get; set; }

        public int ProductId { get; set; }

        public int PreferredInterface { get; set; }

        public SpecifiedDevice SpecifiedDevice { get; private set; }

        public void CheckDevicePresent()
        {
            SpecifiedDevice = SpecifiedDevice.FindSpecifiedDevice(VendorId, ProductId, PreferredInterface);
        }
    }
}
