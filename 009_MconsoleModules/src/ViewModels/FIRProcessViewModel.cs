/*
 * Resolves this channel's FIR bypass switch and FIR filter for its channel type, sets the tile's
 * State from the switch, and shows the filter's order as the Taps text. After CreateData it
 * listens for the end of a FIR read and recounts Taps when the read concerns this channel. Dispose
 * detaches that listener and this view model's messenger registrations before the base cleanup.
 */
namespace Mconsole.Modules.ViewModels
{
    using System;
    using AppHelper;
    using DevOperate;
    using System.Linq;
    using Mconsole.Commom.Communication;
    using System.Windows;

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
                    // Unlike the other properties here, Taps raises a change notice, so the tile's
                    // text follows each completed FIR read.
                    OnPropertyChanged(nameof(Taps));
                }
            }
        }
        public override void CreateData()
        {
            base.CreateData();
            // The device's FIR bypass switch and FIR filter of this channel; the tile shows the
            // filter's length.
            Bypass = ChannelBlock(CurMess?.Get_FIRBps_For_Type(ChannelType));
            Fir = ChannelBlock(CurMess?.Get_FIRParam_For_Dict_Type(ChannelType));
            State = Bypass?.Bypass?.GetBypassToBool() ?? false;
            // Clearing first means a channel without a FIR filter shows empty text, since
            // TapsCount leaves Taps alone when Fir is null.
            Taps = "";
            TapsCount();

            // Each CreateData attaches one more handler, so it must be paired with one Dispose.
            DataReceive.FIRReadEndEvent += DataReceive_FIRReadEndEvent;
        }

        private void DataReceive_FIRReadEndEvent(string arg1, string arg2)
        {
             if (arg1 == Channel)
                TapsCount();
        }

        private void TapsCount()
        {
            if (Fir != null)
            {
                // For example, an order of 512 shows as "512".
                Taps = Fir.Order.ToString();
            }
        }
        public override void Dispose()
        {
            DataReceive.FIRReadEndEvent -= DataReceive_FIRReadEndEvent;
            // Only this view model's registrations leave the default messenger.
            Messenger.Default.UnRegisterAll(this);
            base.Dispose();

            // Forces a blocking full collection and waits for finalizers before returning.
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }
    }
}
