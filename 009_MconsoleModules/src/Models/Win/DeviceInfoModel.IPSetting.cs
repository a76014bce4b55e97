namespace Mconsole.Modules.Models.Win
{
    /// <summary>
    /// The address, mask and gateway as the IP setting dialog reads them: text of IP, Mask and Gateway.
    /// </summary>
    public partial class DeviceInfoModel
    {
        public string IPAdrees
        {
            get { return IP?.GetIP(); }
            set { (IP ??= new IPModel()).SetIP(value); }
        }

        public string Subnet
        {
            get { return Mask?.GetIP(); }
            set { (Mask ??= new IPModel()).SetIP(value); }
        }

        public string Dgatway
        {
            get { return Gateway?.GetIP(); }
            set { (Gateway ??= new IPModel()).SetIP(value); }
        }
    }
}
