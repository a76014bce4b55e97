using DevOperate;
using Mconsole.Modules.Models.EQ;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows.Media;

namespace Mconsole.Modules.Models.FunctionModule
{
    /// <summary>
    /// Binds one channel's filters, parametric EQ bands, bypass state and chart drawing settings,
    /// with a de-duplicating change event.
    /// </summary>
    public class PEQModel : FunctionModelBase
    {
        private bool _isSelected;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Action<string,PEQModel> ProSettingChanged;
        private ProHlpf _lpf;
        private ProHlpf _hpf;
        private ObservableCollection<ProPeq> _peq;
        private ProChanel_Name_Set _chanel_Name;
        private ProBypass _eqallbypass;
        private bool _ALLBypass;
        private Brush _lineBrush;
        private bool _isShowLine;
        private EQChartModel _EQChart;

        public bool IsSelected
        {
            get { return _isSelected; }
            set { SetProperty(ref _isSelected, value); }
        }

        /// <summary>
        /// A handler already subscribed is not added twice, so one raise calls it once.
        /// </summary>
        public event Action<string,PEQModel> ChangedEvent
        {
            add
            {
                Delegate[] invocationList = ProSettingChanged?.GetInvocationList();
                if (invocationList == null || !invocationList.Contains(value))
                    ProSettingChanged = (Action<string, PEQModel>)Delegate.Combine(ProSettingChanged, value);
            }
            remove { ProSettingChanged = (Action<string, PEQModel>) Delegate.Remove(ProSettingChanged, value); }
        }
        public ProHlpf Lpf
        {
            get { return _lpf; }
            set { SetProperty(ref _lpf, value); }
        }

        public ProHlpf Hpf
        {
            get { return _hpf; }
            set { SetProperty(ref _hpf, value); }
        }

        /// <summary>
        /// Replacing the collection notifies. A band edited raises ChangedEvent with its index; a
        /// band read back from the device (its Peq replaced) raises it with "All".
        /// </summary>
        public ObservableCollection<ProPeq> Peq
        {
            get { return _peq; }
            set
            {
                SetProperty(ref _peq, value);
                foreach (ProPeq band in value)
                {
                    Watch(band);
                    band.PropertyChanged += BandReplaced;
                }
            }
        }

        /// <summary>The model of a closed panel no longer watches the device's bands.</summary>
        public void Release()
        {
            foreach (ProPeq band in Peq ?? new ObservableCollection<ProPeq>())
            {
                band.PropertyChanged -= BandReplaced;
                band.Peq.PropertyChanged -= BandChanged;
            }
        }

        private void BandReplaced(object sender, PropertyChangedEventArgs e)
        {
            Watch((ProPeq)sender);
            ProSettingChanged?.Invoke("All", this);
        }

        private void Watch(ProPeq band)
        {
            band.Peq.PropertyChanged -= BandChanged;
            band.Peq.PropertyChanged += BandChanged;
        }

        private void BandChanged(object sender, PropertyChangedEventArgs e)
        {
            int index = Peq.ToList().FindIndex(b => b.Peq == sender);
            if (index >= 0) ProSettingChanged?.Invoke(index.ToString(), this);
        }

        public ProChanel_Name_Set Chanel_Name
        {
            get { return _chanel_Name; }
            set { SetProperty(ref _chanel_Name, value); }
        }

        public ProBypass EQAllByPass
        {
            get { return _eqallbypass; }
            set { SetProperty(ref _eqallbypass, value); }
        }

        /// <summary>
        /// The getter ignores the stored field and always recomputes from the filters, so setting
        /// this only raises a notification.
        /// </summary>
        public bool ALLBypass
        {
            get { return GetALLBypass(); }
            set { SetProperty(ref _ALLBypass, value); }
        }
        /// <summary>
        /// True when the low-pass, the high-pass (Bypass 1) or the whole EQ (bypass bit 0) is
        /// bypassed; a filter the channel lacks counts as not bypassed.
        /// </summary>
        public bool GetALLBypass()
        {
            return Lpf?.Hlpf?.Bypass == 1 || Hpf?.Hlpf?.Bypass == 1 || EQAllByPass?.Bypass?.GetBypassToBool() == true;
        }

        public Brush LineBrush
        {
            get { return _lineBrush; }
            set { SetProperty(ref _lineBrush, value); }
        }

        public bool IsShowLine
        {
            get { return _isShowLine; }
            set { SetProperty(ref _isShowLine, value); }
        }

        public EQChartModel EQChart
        {
            get { return _EQChart; }
            set { SetProperty(ref _EQChart, value); }
        }

        /// <summary>
        /// A channel's model over the device's blocks of its key: its bands, high- and low-pass
        /// filters, EQ bypass and (where given) its name.
        /// </summary>
        public static PEQModel Of(string key, ProPeq[] bands, Dictionary<string, ProHlpf> hpfs, Dictionary<string, ProHlpf> lpfs,
            Dictionary<string, ProBypass> bypasses, Dictionary<string, ProChanel_Name_Set> names = null) => new PEQModel
        {
            Channal = key,
            Peq = new ObservableCollection<ProPeq>(bands),
            Hpf = hpfs.GetValueOrDefault(key),
            Lpf = lpfs.GetValueOrDefault(key),
            EQAllByPass = bypasses.GetValueOrDefault(key),
            Chanel_Name = names?.GetValueOrDefault(key),
        };

        /// <summary>A copy of the channel's bands and filters (what Copy keeps for a paste).</summary>
        public PEQModel CopyEQ() => new PEQModel
        {
            Peq = new ObservableCollection<ProPeq>(Peq.Select(p => new ProPeq { Peq = (Peq)p.Peq.Clone() })),
            Hpf = Hpf == null ? null : new ProHlpf { Hlpf = (Hlpf)Hpf.Hlpf.Clone() },
            Lpf = Lpf == null ? null : new ProHlpf { Hlpf = (Hlpf)Lpf.Hlpf.Clone() },
        };

        /// <summary>
        /// A paste of a copy into this channel's blocks: each band's values, then the high- and
        /// low-pass filters' values; gives the filters pasted into (both sides have them).
        /// </summary>
        public List<ProHlpf> PasteEQ(PEQModel from)
        {
            for (int i = 0; i < Math.Min(from.Peq.Count, Peq.Count); i++)
            {
                Peq f = from.Peq[i].Peq, t = Peq[i].Peq;
                t.Fc = f.Fc; t.Gain = f.Gain; t.Q = f.Q; t.Type = f.Type; t.Bypass = f.Bypass;
            }
            List<ProHlpf> pasted = new List<ProHlpf>();
            foreach (var (f, t) in new[] { (from.Hpf, Hpf), (from.Lpf, Lpf) })
            {
                if (f == null || t == null) continue;
                t.Hlpf.Fc = f.Hlpf.Fc; t.Hlpf.Type = f.Hlpf.Type; t.Hlpf.Bypass = f.Hlpf.Bypass;
                pasted.Add(t);
            }
            return pasted;
        }

        /// <summary>
        /// The channel's curve, shown when its line is on, drawn from copies of its bands (the curve
        /// helper flattens the bypassed bands it is given); false when the channel has no curve.
        /// </summary>
        public bool DrawLine()
        {
            if (EQChart == null) return false;
            EQChart.LineVisable = IsShowLine;
            EQChart.Peqs = new ObservableCollection<ProPeq>(Peq.Select(p => new ProPeq { Peq = (Peq)p.Peq.Clone() }));
            EQChart.Hpf = Hpf;
            EQChart.Lpf = Lpf;
            return true;
        }
    }
}
