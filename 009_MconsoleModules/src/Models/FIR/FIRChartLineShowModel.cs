/*
 * Holds on/off switches that a chart view can bind to, one per curve. The curves cover magnitude
 * or phase of the source, FIR, target and mirror speakers, the engine output, and target minus
 * source. Every flag starts as true, so all curves are shown until something clears one. Each
 * setter goes through Prism's SetProperty, which stores the value and raises PropertyChanged only
 * when the new value differs, so setting the same value again triggers no redraw. The flags are
 * independent, and no setter changes another flag.
 */
using Prism.Mvvm;

namespace Mconsole.Modules.Models.FIR
{
    /// <summary>
    /// Derives from BindableBase so WPF bindings receive PropertyChanged for each flag.
    /// </summary>
    public class FIRChartLineShowModel : BindableBase
    {
        /// <summary>
        /// 源扬声器相位
        /// </summary>
        private bool _srcPhaseLineShow = true;
        public bool SrcPhaseLineShow
        {
            set
            {
                SetProperty(ref _srcPhaseLineShow, value);
            }
            get { return _srcPhaseLineShow; }
        }

        /// <summary>
        /// 源扬声器幅值
        /// </summary>
        private bool _srcMagLineShow = true;
        public bool SrcMagLineShow
        {
            set
            {
                SetProperty(ref _srcMagLineShow, value);
            }
            get { return _srcMagLineShow; }
        }


        /// <summary>
        /// An extra flag next to the source magnitude switch, with its own storage and
        /// notification; clearing SrcMagLineShow leaves this one unchanged.
        /// </summary>
        private bool _srcMagLineUpShow = true;
        public bool SrcMagLineUpShow
        {
            set
            {
                SetProperty(ref _srcMagLineUpShow, value);
            }
            get { return _srcMagLineUpShow; }
        }

        /// <summary>
        /// FIR扬声器相位
        /// </summary>
        private bool _PhaseLineShow = true;
        /// <summary>
        /// Kept apart from FIRSpeakerPhaseShow; both start true and each must be set on its own.
        /// </summary>
        public bool PhaseLineShow
        {
            set
            {
                SetProperty(ref _PhaseLineShow, value);
            }
            get { return _PhaseLineShow; }
        }

        /// <summary>
        /// FIR扬声器幅值
        /// </summary>
        private bool _MagLineShow = true;
        /// <summary>
        /// Separate from FIRSpeakerMagShow even though both carry the same description; a view
        /// bound to one does not see changes to the other.
        /// </summary>
        public bool MagLineShow
        {
            set
            {
                SetProperty(ref _MagLineShow, value);
            }
            get { return _MagLineShow; }
        }

        #region 目标扬声器
        /// <summary>
        /// 目标扬声器相位
        /// </summary>
        private bool _TargetPhaseLineShow = true;
        public bool TargetPhaseLineShow
        {
            set
            {
                SetProperty(ref _TargetPhaseLineShow, value);
            }
            get { return _TargetPhaseLineShow; }
        }

        /// <summary>
        /// 目标扬声器幅值
        /// </summary>
        private bool _TargetMagLineShow = true;
        public bool TargetMagLineShow
        {
            set
            {
                SetProperty(ref _TargetMagLineShow, value);
            }
            get { return _TargetMagLineShow; }
        }
        #endregion

        #region 镜像扬声器
        /// <summary>
        /// 镜像扬声器幅值
        /// </summary>
        private bool _MirrorSpeakerMagShow = true;
        /// <summary>
        /// Mirror curve flags follow the same pattern; a caller that wants to hide the whole mirror
        /// speaker must clear both this and MirrorSpeakerPhaseShow.
        /// </summary>
        public bool MirrorSpeakerMagShow
        {
            set
            {
                SetProperty(ref _MirrorSpeakerMagShow, value);
            }
            get { return _MirrorSpeakerMagShow; }
        }

        /// <summary>
        /// 镜像扬声器相位
        /// </summary>
        private bool _MirrorSpeakerPhaseShow = true;
        public bool MirrorSpeakerPhaseShow
        {
            set
            {
                SetProperty(ref _MirrorSpeakerPhaseShow, value);
            }
            get { return _MirrorSpeakerPhaseShow; }
        }
        #endregion

        #region FIR扬声器
        /// <summary>
        /// FIR扬声器幅值
        /// </summary>
        private bool _FIRSpeakerMagShow = true;
        public bool FIRSpeakerMagShow
        {
            set
            {
                SetProperty(ref _FIRSpeakerMagShow, value);
            }
            get { return _FIRSpeakerMagShow; }
        }

        /// <summary>
        /// FIR扬声器相位
        /// </summary>
        private bool _FIRSpeakerPhaseShow = true;
        public bool FIRSpeakerPhaseShow
        {
            set
            {
                SetProperty(ref _FIRSpeakerPhaseShow, value);
            }
            get { return _FIRSpeakerPhaseShow; }
        }
        #endregion

        #region 引擎输出的系数
        /// <summary>
        /// 引擎输出的系数
        /// </summary>
        private bool _FIRProduceShow = true;
        /// <summary>
        /// Only one flag covers the engine output curve, rather than a magnitude and phase pair as
        /// the other groups have.
        /// </summary>
        public bool FIRProduceShow
        {
            set
            {
                SetProperty(ref _FIRProduceShow, value);
            }
            get { return _FIRProduceShow; }
        }
        #endregion

        #region 目标与源扬声器差值幅值
        /// <summary>
        /// 目标与源扬声器差值幅值
        /// </summary>
        private bool _SrcSpeakerTargetMagShow = true;
        /// <summary>
        /// Together with SrcSpeakerTargePhaseShow, this governs the target minus source curve;
        /// hiding the source or target curves does not hide this one.
        /// </summary>
        public bool SrcSpeakerTargetMagShow
        {
            set
            {
                SetProperty(ref _SrcSpeakerTargetMagShow, value);
            }
            get { return _SrcSpeakerTargetMagShow; }
        }

        /// <summary>
        /// 目标与源扬声器差值相位
        /// </summary>
        private bool _SrcSpeakerTargePhaseShow = true;
        public bool SrcSpeakerTargePhaseShow
        {
            set
            {
                SetProperty(ref _SrcSpeakerTargePhaseShow, value);
            }
            get { return _SrcSpeakerTargePhaseShow; }
        }
        #endregion
    }
}
