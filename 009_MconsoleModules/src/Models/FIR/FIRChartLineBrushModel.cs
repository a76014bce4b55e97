/*
 * Carries one WPF brush for each curve the FIR chart can draw, so views can bind each line's
 * colour to a property here. Magnitude and phase come in pairs for the source, speaker, target,
 * mirror, FIR and source-target curves, with one more brush for FIRProduce. Each setter uses
 * Prism's SetProperty. Because a Brush compares by reference, assigning a different brush object
 * raises PropertyChanged even when it paints the same colour.
 */
using System.Windows.Media;
using Prism.Mvvm;

namespace Mconsole.Modules.Models.FIR
{
    public class FIRChartLineBrushModel : BindableBase
    {
        private Brush _srcSpeakerMag;
        private Brush _srcSpeakerPhase;
        private Brush _speakerMag;
        private Brush _speakerPhase;
        private Brush _targetSpeakerMag;
        private Brush _targetSpeakerPhase;
        private Brush _mirrorSpeakerMag;
        private Brush _mirrorSpeakerPhase;
        private Brush _FIRSpeakerMag;
        private Brush _FIRSpeakerPhase;
        /// <summary>
        /// This is the only brush here without a magnitude and phase pair.
        /// </summary>
        private Brush _FIRProduce;
        private Brush _srcSpeakerTargetMag;
        /// <summary>
        /// The property for this field is spelled SrcSpeakerTargePhase, and bindings must use that
        /// exact name.
        /// </summary>
        private Brush _srcSpeakerTargePhase;
        public Brush SrcSpeakerMag { get { return _srcSpeakerMag; } set { SetProperty(ref this._srcSpeakerMag, value); } }
        public Brush SrcSpeakerPhase { get { return _srcSpeakerPhase; } set { SetProperty(ref this._srcSpeakerPhase, value); } }
        public Brush SpeakerMag { get { return _speakerMag; } set { SetProperty(ref this._speakerMag, value); } }
        public Brush SpeakerPhase { get { return _speakerPhase; } set { SetProperty(ref this._speakerPhase, value); } }
        public Brush TargetSpeakerMag { get { return _targetSpeakerMag; } set { SetProperty(ref this._targetSpeakerMag, value); } }
        public Brush TargetSpeakerPhase { get { return _targetSpeakerPhase; } set { SetProperty(ref this._targetSpeakerPhase, value); } }
        public Brush MirrorSpeakerMag { get { return _mirrorSpeakerMag; } set { SetProperty(ref this._mirrorSpeakerMag, value); } }
        public Brush MirrorSpeakerPhase { get { return _mirrorSpeakerPhase; } set { SetProperty(ref this._mirrorSpeakerPhase, value); } }
        public Brush FIRSpeakerMag { get { return _FIRSpeakerMag; } set { SetProperty(ref this._FIRSpeakerMag, value); } }
        public Brush FIRSpeakerPhase { get { return _FIRSpeakerPhase; } set { SetProperty(ref this._FIRSpeakerPhase, value); } }
        public Brush FIRProduce { get { return _FIRProduce; } set { SetProperty(ref this._FIRProduce, value); } }
        public Brush SrcSpeakerTargetMag { get { return _srcSpeakerTargetMag; } set { SetProperty(ref this._srcSpeakerTargetMag, value); } }
        public Brush SrcSpeakerTargePhase { get { return _srcSpeakerTargePhase; } set { SetProperty(ref this._srcSpeakerTargePhase, value); } }
    }
}
