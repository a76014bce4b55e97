/*
 * Lets the user type a new IPv4 address for one device. The OK button hands the text and
 * DefaultGuid to IPRangeViewModel.Apply. If Apply accepts the text, it calls every registered
 * callback and the window closes; otherwise the window stays open. The window builds its text box
 * and button in code and clears HelperState.IPWindow once closed.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Windows;
using System.Windows.Controls;

namespace Mconsole.Modules.Views.Wins
{
    /// <summary>
    /// What the IP window applies: each function gets the device's guid and the new address.
    /// </summary>
    public class IPRangeViewModel
    {
        public List<Action<string, string>> ApplyFuncs { get; } = new List<Action<string, string>>();

        public bool Apply(string guid, string ip)
        {
            if (!IPAddress.TryParse(ip, out IPAddress address) || address.AddressFamily != System.Net.Sockets.AddressFamily.InterNetwork)
                return false;
            ApplyFuncs.ForEach(item => item(guid, address.ToString()));
            return true;
        }
    }

    /// <summary>
    /// Window that changes a device's IP address.
    /// </summary>
    public class ChangeIPRangeModel : Window
    {
        public IPRangeViewModel ipRangeViewModel { get; } = new IPRangeViewModel();
        /// <summary>
        /// Set it before OK is pressed, or the callbacks receive a null guid.
        /// </summary>
        public string DefaultGuid { get; set; }

        private readonly TextBox _ip = new TextBox { Margin = new Thickness(10) };

        public ChangeIPRangeModel()
        {
            Width = 300;
            SizeToContent = SizeToContent.Height;
            Button ok = new Button { Content = "OK", Margin = new Thickness(10) };
            ok.Click += (s, e) => { if (ipRangeViewModel.Apply(DefaultGuid, _ip.Text)) Close(); };
            StackPanel panel = new StackPanel();
            panel.Children.Add(_ip);
            panel.Children.Add(ok);
            Content = panel;
            Closed += (s, e) => Mconsole.Services.HelperState.IPWindow = null;
        }

        public void SetLanguage(string[] keys)
        {
            Title = string.Join(" - ", keys);
        }
    }
}
