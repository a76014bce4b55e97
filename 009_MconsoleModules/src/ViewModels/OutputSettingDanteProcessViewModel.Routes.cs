using DevOperate;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;

namespace Mconsole.Modules.ViewModels
{
    public partial class OutputSettingDanteProcessViewModel
    {
        /// <summary>The device's networked-audio routes this tile offers (the processing ones).</summary>
        public List<KeyValuePair<string, DanteMap>> Items { get; set; }

        private string Chanel => Channel;

        /// <summary>The networked-audio devices the routes name.</summary>
        public List<DanteDevice> Devices => DanteDevice.All;

        /// <summary>This device among them (by its guid), added when first asked for.</summary>
        public DanteDevice Device
        {
            get
            {
                string instant = CurDevRel?.guid ?? string.Empty;
                DanteDevice dev = Devices.FirstOrDefault(d => d.Instant == instant);
                if (dev == null)
                    Devices.Add(dev = new DanteDevice { Instant = instant });
                return dev;
            }
        }

        private DanteDevice device => Device;

        private DanteParams Models => Device.ProParams;

        /// <summary>Raised with this channel's output source when a property made auto (CreateProperty) changes.</summary>
        public event Func<Source, string> PropertyAutoChanged;

        private readonly HashSet<string> _autoProperties = new HashSet<string>();

        private void CreateProperty(string name)
        {
            if (_autoProperties.Count == 0)
                PropertyChanged += AutoPropertyChanged;
            _autoProperties.Add(name);
        }

        private void AutoPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (_autoProperties.Contains(e.PropertyName))
                PropertyAutoChanged?.Invoke(ChannelBlock(CurMess?.Final_Output_Sel)?.Source ?? new Source());
        }

        private void OnPropertyChanged<T>(Expression<Func<T>> property)
        {
            RaisePropertyChanged(((MemberExpression)property.Body).Member.Name);
        }
    }

    /// <summary>
    /// A networked-audio device: its instance name, channel layout, the parameters its routes are
    /// sensed by and its outputs' routes.
    /// </summary>
    public class DanteDevice
    {
        public static List<DanteDevice> All { get; } = new List<DanteDevice>();

        public string Instant { get; set; }
        public string CurrentLayout { get; set; }
        public DanteParams ProParams { get; } = new DanteParams();
        public DanteRouting Dante { get; } = new DanteRouting();

        /// <summary>The outputs fed from the device instant: their sensing parameter -> output number.</summary>
        public Dictionary<string, string> StreamFromDante(string instant)
        {
            Dictionary<string, string> streams = new Dictionary<string, string>();
            foreach (KeyValuePair<int, DanteMap> output in Dante.ColorSet.Output)
                if (output.Value.Device == instant && output.Value.SensingIndex != null)
                    streams[output.Value.SensingIndex] = output.Key.ToString();
            return streams;
        }
    }

    public class DanteParams
    {
        public Dictionary<string, DanteParam> Params { get; } = new Dictionary<string, DanteParam>();

        public DanteParam ParamModelObj(string key) => key != null && Params.TryGetValue(key, out DanteParam param) ? param : null;
    }

    /// <summary>A sensing parameter and the device channel it belongs to.</summary>
    public class DanteParam
    {
        public string Channel { get; set; }
    }

    public class DanteRouting
    {
        public DanteColorSet ColorSet { get; } = new DanteColorSet();
    }

    public class DanteColorSet
    {
        public Dictionary<int, DanteMap> Output { get; } = new Dictionary<int, DanteMap>();
    }

    public static class HelpUtils
    {
        /// <summary>A channel's shown name: the current device's output name, else the device and channel number.</summary>
        public static string GetChannelName(string instant, string layout, int channel)
        {
            return instant == CSysMess.CurDevRel?.guid && Outputs.DanteChanName.TryGetValue(channel.ToString(), out string name) ? name : instant + " " + layout + channel;
        }
    }
}
