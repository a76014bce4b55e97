/*
 * Wraps a CameraChannelSet payload, tagged ByteData(3), for ProBase. Clone makes a copy with its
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
    public class ProCameraChannelSet : ProBase, ICloneable, IAudioData<CameraChannelSet>
    {
        CameraChannelSet _cameraChannelSet;
        [ByteData(3)]
        public CameraChannelSet CameraChannelSet
        {
            get => _cameraChannelSet;
            set => _cameraChannelSet = value;
        }

        public object Clone()
        {
            ProCameraChannelSet pre = this.MemberwiseClone() as ProCameraChannelSet;
            // MemberwiseClone left both objects pointing at one payload; cloning it here separates
            // them. Throws NullReferenceException while the payload is null.
            pre.CameraChannelSet = this._cameraChannelSet.Clone() as CameraChannelSet;
            return pre;
        }

        public CameraChannelSet AudioData()
        {
            var isError = this.setData(ref _cameraChannelSet);
            return _cameraChannelSet;
        }
    }
}
