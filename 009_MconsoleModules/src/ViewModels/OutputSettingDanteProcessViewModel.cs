/*
 * Collects the processing Dante output maps that belong to this tile's channel and, on each
 * PropertyAutoChanged, refreshes their display channel names and records their routes in the
 * supplied Source. CreateData filters DanteMaps into Dante and subscribes SourceSelectChanged;
 * Dispose unsubscribes before the base cleanup. SourceSelectChanged then walks the other devices
 * in Devices and refreshes the display names of their outputs that stream from this device.
 */
using System.Collections.Generic;
using System.Linq;
using DevOperate;

namespace Mconsole.Modules.ViewModels
{
    public partial class OutputSettingDanteProcessViewModel : ProcessViewModelBase
    {
        private string _name;
        public string Name
        {
            get { return _name; }
            set
            {
                if (value != _name)
                {
                    _name = value;
                    OnPropertyChanged(() => Name);
                }
            }
        }

        private Dictionary<string, DanteMap> _dante;
        public Dictionary<string, DanteMap> Dante
        {
            get { return _dante; }
            set
            {
                if (value != _dante)
                {
                    _dante = value;
                }
            }
        }

        public override void CreateData()
        {
            // The tile is built before ReInit gives it its channel: nothing to offer until then.
            if (Chanel == null) return;
            // A channel with no name entry gets the default pair's Value.
            Name = DevOperate.Outputs.DanteChanName.FirstOrDefault(p => p.Key == Chanel).Value;
            Items = DevOperate.Outputs.DanteMaps.Where(p => p.Value.IsProcessing == true).ToList();

            this.Dante = new Dictionary<string, DanteMap>();
            foreach (var key in this.Items)
            {
                // Keys fall into banks of 16: keys 0–15 are bank 0 and go to channels 0–15, keys
                // 16–31 are bank 1 and go to channels above 15, and keys from 32 up are dropped.
                // Example: key "20" gives bank 1 and is kept only when Chanel is over 15. A key or
                // channel that is not an integer makes int.Parse throw.
                switch (int.Parse(key.Key) / 16)
                {
                    case 0:
                        if (int.Parse(Chanel) <= 15)
                            this.Dante.Add(key.Key, key.Value);
                        break;
                    case 1:
                        if (int.Parse(Chanel) > 15)
                            this.Dante.Add(key.Key, key.Value);
                        break;
                    default:
                        break;
                }
            }


            // Each CreateData past the channel check adds one more subscription; Dispose removes
            // one.
            PropertyAutoChanged += SourceSelectChanged;

            CreateProperty("Name");
        }

        public override void Dispose()
        {
            PropertyAutoChanged -= SourceSelectChanged;

            base.Dispose();
        }

        private string SourceSelectChanged(Source source)
        {
            foreach (var key in Dante)
            {
                // Looked up by the map's sensing index; it can be null, which the branch below
                // handles.
                var models = Models.ParamModelObj(key.Value.SensingIndex);

                // A map whose device is this device is named from its own HPTx number; any other
                // map takes the sensed model's Channel when it is above 0, else null.
                if (Dante[key.Key].Device == Device.Instant)
                    Dante[key.Key].Display_Chann = HelpUtils.GetChannelName(Device.Instant, device.CurrentLayout, int.Parse(key.Value.HPTx));
                else
                    Dante[key.Key].Display_Chann = models != null && int.Parse(models.Channel) > 0 ? HelpUtils.GetChannelName(Device.Instant, device.CurrentLayout, int.Parse(models.Channel)) : null;
                string str = Dante[key.Key].Device;
                // Route records are keyed by "<instance>.OHSource<key>", so each key is added once
                // and updated afterwards. An output with no device in Devices records no route.
                if (!Devices.Exists(o => o.Instant == str)) continue;
                if (!source.FromOutputSettingDante.Exists(p => p.Source == Devices.FindAll(o=>o.Instant==str)[0].Instant + ".OHSource" + key.Key))
                    source.FromOutputSettingDante.Add(new UpStreamModel() { Source = Devices.FindAll(o => o.Instant == str)[0].Instant + ".OHSource" + key.Key, Value = int.Parse(Dante[key.Key].HPTx) });
                else
                {
                    // An existing record is only refreshed with the current HPTx number.
                    var LHClass = source.FromOutputSettingDante.FirstOrDefault(p => p.Source == Devices.FindAll(o => o.Instant == str)[0].Instant + ".OHSource" + key.Key);
                    LHClass.Source = Devices.FindAll(o => o.Instant == str)[0].Instant + ".OHSource" + key.Key;
                    LHClass.Value = int.Parse(Dante[key.Key].HPTx);
                }
            }

            foreach (var p in Devices)
            {
                if (p.Instant == Device.Instant) continue;
                var StreamFromDante = p.StreamFromDante(Device.Instant);
                foreach (var key in StreamFromDante)
                {
                    // Empty keys, key "0" and keys with no parameter model are skipped.
                    if (string.IsNullOrEmpty(key.Key) || key.Key == "0") continue;
                    var modelsanother = p.ProParams.ParamModelObj(key.Key);
                    if (modelsanother == null) continue;
                    // Only outputs with a device set are renamed, using the same rule as for this
                    // device's own maps.
                    if (p.Dante.ColorSet.Output[int.Parse(key.Value)].Device != null && p.Dante.ColorSet.Output[int.Parse(key.Value)].Device != "")
                        p.Dante.ColorSet.Output[int.Parse(key.Value)].Display_Chann = p.Dante.ColorSet.Output[int.Parse(key.Value)].Device == Device.Instant
                        ? HelpUtils.GetChannelName(Device.Instant, device.CurrentLayout, int.Parse(p.Dante.ColorSet.Output[int.Parse(key.Value)].HPTx))
                            : int.Parse(modelsanother.Channel) > 0 ? HelpUtils.GetChannelName(Device.Instant, device.CurrentLayout, int.Parse(modelsanother.Channel)) : null;
                }
            }
            // Every path returns null; the useful work is the changes made to Source and to the
            // maps.
            return null;
        }

        /// <summary>The output setting panel, whose Dante group holds these outputs (no OutputSettingDanteView exists).</summary>
        public override string PanelName => "OutPutSettingView";
    }
}
