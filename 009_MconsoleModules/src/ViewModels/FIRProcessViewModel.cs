namespace Mconsole.Modules.ViewModels
{
    using System;
    using AppHelper;
    using DevOperate;
    using System.Linq;
    using System.Windows;

    /// <summary>
    /// View model for the FIR block. It binds bypass and filter parameters and shows the tap count
    /// for this channel.
    /// </summary>
    public class FIRProcessViewModel : ProcessViewModelBase
    {
        private ProDelay models;
        private ProBypass bypass;
        private FIRParam fir;
        private string taps;

        public ProDelay Models
        {
            get { return models; }
            set
            {
                if (value != models)
                {
                    this.models = value;
                }
            }
        }
        public ProBypass Bypass
        {
            get { return bypass; }
            set
            {
                if (value != bypass)
                {
                    bypass = value;
                }
            }
        }

        public FIRParam Fir
        {
            get { return fir; }
            set
            {
                if (value != fir)
                {
                    fir = value;
                }
            }
        }
        public string Taps
        {
            get { return taps; }
            set
            {
                if (value != taps)
                {
                    taps = value;
                    OnPropertyChanged(() => Taps);
                }
            }
        }
        public override void CreateData()
        {
            // The bypass properties are bound only when this channel already has an entry.
            // Otherwise an entry with Switch false is added, and nothing is bound for it in this
            // pass.
            var itms = Bypass.Distribute.Where(o => o.Channel == Channal).FirstOrDefault();
            if (itms != null)
            {
                foreach (var p in Bypass.Distribute)
                {
                    CreateProperty(p, Analytical);
                }
            }
            else
            {
                Bypass.Distribute.Add(new BypassModel() { Channel = Channal, Switch = false });
            }

            foreach (var p in Fir.Channels)
            {
                CreateProperty(p, Analytical);
            }

            // Taps falls back to an empty string when the filter has no entry for this channel.
            var cls = Fir.Channels.Where(o => o.Channel == Chanel).FirstOrDefault();
            if (cls != null)
            {
                Taps = cls.Taps;
            }
            else
            {
                Taps = "";
            }
            CreateProperty("Taps");

            // The subscription is on a shared helper, so Dispose must remove it or the instance
            // stays referenced.
            HelperFactory.Instance.DataReceive.FIRReadEndEvent += DataReceive_FIRReadEndEvent;
        }

        private void DataReceive_FIRReadEndEvent(string arg1, string arg2)
        {
             // Only a read that finishes for this channel refreshes the tap count.
             if (arg1 == Chanel)
                TapsCount();
        }

        private void TapsCount()
        {
            var cls = Fir.Channels.Where(o => o.Channel == Chanel).FirstOrDefault();
            // If no entry is found, the previous Taps value is kept.
            if (cls != null)
            {
                Taps = cls.Taps;
            }
        }
        public override void Dispose()
        {
            HelperFactory.Instance.DataReceive.FIRReadEndEvent -= DataReceive_FIRReadEndEvent;
            // This clears every recipient of the default messenger, not only this view model's.
            Messenger.Default.ClearRecipients();
            base.Dispose();

            // Forces a collection after disposal, so the freed view model is finalised at once.
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }
    }
}
