/*
 * Holds the FIR design settings a view binds to: filter mode, high-pass and low-pass cutoff
 * frequencies, tap count, window type and a list of tap choices. Each setter first calls
 * SetProperty, which notifies only when the value changes, then RaisePropertyChanged, which
 * notifies every time. A changed value therefore yields two events, and an unchanged one still
 * yields one.
 */
using Prism.Mvvm;
using System.Collections.Generic;

namespace Mconsole.Modules.Models.FIR
{
    public class FIRParamModel : BindableBase
    {
        /// <summary>
        /// 滤波器类型
        /// </summary>
        private int _firMode;

        public int FirMode
        {
            set
            {
                SetProperty(ref _firMode, value);
                // The second notification uses the name FirModle, so only listeners keyed to that
                // string receive it.
                RaisePropertyChanged("FirModle");
            }
            get { return _firMode; }
        }

        /// <summary>
        /// 高通截止频率
        /// </summary>
        private uint _HP_Freq;
        public uint HP_Freq
        {
            set
            {
                SetProperty(ref _HP_Freq, value);
                RaisePropertyChanged("HP_Freq");
            }
            get { return _HP_Freq; }
        }


        /// <summary>
        /// 低通截止频率
        /// </summary>
        private uint _LP_Freq;

        public uint LP_Freq
        {
            set
            {
                SetProperty(ref _LP_Freq, value);
                RaisePropertyChanged("LP_Freq");
            }
            get { return _LP_Freq; }
        }

        private ushort _alt;
        public ushort ALT
        {
            set
            {
                SetProperty(ref _alt, value);
                RaisePropertyChanged("Alt");
            }
            get { return _alt; }
        }

        private int _taps;
        public int Taps
        {
            set
            {
                SetProperty(ref _taps, value);
                RaisePropertyChanged("Taps");
            }
            get { return _taps; }
        }


        private ushort _windowType;

        public ushort WindowType
        {
            set
            {
                SetProperty(ref _windowType, value);
                RaisePropertyChanged("WindowType");
            }
            get { return _windowType; }
        }


        /// <summary>
        /// Plain list with no notification; replacing it will not update bound views.
        /// </summary>
        public List<int> TapsList { set; get; }
    }
}
