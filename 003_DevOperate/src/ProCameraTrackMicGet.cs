/*
 * Wraps a CameraTrackMicGet payload for ProBase. AudioData passes the field by ref to the
 * inherited setData, so the value it returns is the field after that call, possibly a replaced
 * object.
 */
using AppHelper;
using AppHelper.Attributes;
using Prism.Mvvm;
using DevOperate.Interfaces;

namespace DevOperate
{
    public class ProCameraTrackMicGet : ProBase, IAudioData<CameraTrackMicGet>
    {
        private CameraTrackMicGet _CameraTrackMicGet;
        public CameraTrackMicGet CameraTrackMicGet
        {
            get => _CameraTrackMicGet;
            set => _CameraTrackMicGet = value;
        }

        public CameraTrackMicGet AudioData()
        {
            var isError = this.setData(ref _CameraTrackMicGet);
            return _CameraTrackMicGet;
        }
    }
}
