/*
 * Wraps a CameraStatusRead payload, tagged ByteData(3), for ProBase. Clone makes a copy with its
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
    public class ProCameraStatusRead : ProBase, ICloneable, IAudioData<CameraStatusRead>
    {
        CameraStatusRead _cameraStatusRead;
        [ByteData(3)]
        public CameraStatusRead CameraStatusRead
        {
            get => _cameraStatusRead;
            set => _cameraStatusRead = value;
        }

        public object Clone()
        {
            ProCameraStatusRead pre = this.MemberwiseClone() as ProCameraStatusRead;
            // MemberwiseClone left both objects sharing one payload; cloning it here separates
            // them. Throws NullReferenceException while the payload is null.
            pre.CameraStatusRead = this._cameraStatusRead.Clone() as CameraStatusRead;
            return pre;
        }

        public CameraStatusRead AudioData()
        {
            var isError = this.setData(ref _cameraStatusRead);
            return _cameraStatusRead;
        }
    }
}
