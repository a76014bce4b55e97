/*
 * Wraps one CameraFunctionSet as the block's ByteData(3) field. Cloning copies the block and then
 * replaces its payload with a clone, so the two blocks can change apart.
 */
using System;
using AppHelper.Attributes;
using DevOperate.Interfaces;

namespace DevOperate
{
    /// <summary>
    /// 摄像头功能设置参数
    /// </summary>
    public class ProCameraFunctionSet : ProBase, ICloneable, IAudioData<CameraFunctionSet>
    {
        private CameraFunctionSet _cameraFunctionSet = new CameraFunctionSet();

        [ByteData(3)]
        public CameraFunctionSet CameraFunctionSet
        {
            get => _cameraFunctionSet;
            set => SetProperty(ref _cameraFunctionSet, value);
        }

        public object Clone()
        {
            var member = (ProCameraFunctionSet)MemberwiseClone();
            // Calls CameraFunctionSet.Clone; if the payload was set to null, the copy's payload is
            // null as well.
            member._cameraFunctionSet = (CameraFunctionSet)_cameraFunctionSet?.Clone();
            return member;
        }

        public CameraFunctionSet AudioData()
        {
            return CameraFunctionSet;
        }
    }
}
