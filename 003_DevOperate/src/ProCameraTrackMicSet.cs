/*
 * Wraps a CameraTrackMicSet payload, tagged ByteData(3), for ProBase. Clone makes a copy with its
 * own payload, and AudioData returns the field after the inherited setData has worked on it by
 * ref.
 */
using System;
using AppHelper;
using AppHelper.Attributes;
using Prism.Mvvm;
using DevOperate.Interfaces;

namespace DevOperate
{
    public class ProCameraTrackMicSet : ProBase, ICloneable, IAudioData<CameraTrackMicSet>
    {
        CameraTrackMicSet _CameraTrackMicSet;
        [ByteData(3)]
        public CameraTrackMicSet CameraTrackMicSet
        {
            get => _CameraTrackMicSet;
            set => _CameraTrackMicSet = value;
        }

        public object Clone()
        {
            ProCameraTrackMicSet pre = this.MemberwiseClone() as ProCameraTrackMicSet;
            // MemberwiseClone left both objects sharing one payload; cloning it here separates
            // them. Throws NullReferenceException while the payload is null.
            pre.CameraTrackMicSet = this._CameraTrackMicSet.Clone() as CameraTrackMicSet;
            return pre;
        }

        public CameraTrackMicSet AudioData()
        {
            var isError = this.setData(ref _CameraTrackMicSet);
            return _CameraTrackMicSet;
        }
    }
}
