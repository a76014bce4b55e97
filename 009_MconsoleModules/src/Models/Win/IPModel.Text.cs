namespace Mconsole.Modules.Models.Win
{
    /// <summary>
    /// An address as its dotted text and back, as the device settings dialog hands it on.
    /// </summary>
    public partial class IPModel
    {
        public static implicit operator IPModel(string ip)
        {
            if (ip == null) return null;
            IPModel model = new IPModel();
            model.SetIP(ip);
            return model;
        }

        public static implicit operator string(IPModel model) => model?.GetIP();
    }
}
