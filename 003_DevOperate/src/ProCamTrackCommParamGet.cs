/*
 * Wraps a CamTrackCommParamGet payload for ProBase. AudioData passes the field by ref to the
 * inherited setData, so what it returns is the field after that call, not necessarily the value
 * assigned earlier.
 */
using AppHelper;
using AppHelper.Attributes;
using Prism.Mvvm;
using DevOperate.Interfaces;

namespace DevOperate
{
    public class ProCamTrackCommParamGet : ProBase, IAudioData<CamTrackCommParamGet>
    {
        private CamTrackCommParamGet _CamTrackCommParamGet;
        public CamTrackCommParamGet CamTrackCommParamGet
        {
            get => _CamTrackCommParamGet;
            set => _CamTrackCommParamGet = value;
        }

        public CamTrackCommParamGet AudioData()
        {
            var isError = this.setData(ref _CamTrackCommParamGet);
            return _CamTrackCommParamGet;
        }
    }
}
