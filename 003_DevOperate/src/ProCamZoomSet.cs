/*
 * Wraps a CamZoomSet payload for ProBase: AudioData passes the field by ref to the inherited
 * setData and returns the field as it stands after that call.
 */
using AppHelper;
using AppHelper.Attributes;
using DevOperate.Interfaces;
using Prism.Mvvm;

namespace DevOperate
{
    public class ProCamZoomSet : ProBase, IAudioData<CamZoomSet>
    {
        private CamZoomSet _CamZoomSet;
        public CamZoomSet CamZoomSet
        {
            get => _CamZoomSet;
            set => _CamZoomSet = value;
        }

        public CamZoomSet AudioData()
        {
            var isError = this.setData(ref _CamZoomSet);
            return _CamZoomSet;
        }
    }
}
