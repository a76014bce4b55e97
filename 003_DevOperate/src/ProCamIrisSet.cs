/*
 * Wraps a CamIrisSet payload for ProBase: AudioData passes the field by ref to the inherited
 * setData and returns the field as it stands after that call.
 */
using AppHelper;
using AppHelper.Attributes;
using DevOperate.Interfaces;
using Prism.Mvvm;

namespace DevOperate
{
    public class ProCamIrisSet : ProBase, IAudioData<CamIrisSet>
    {
        private CamIrisSet _CamIrisSet;
        public CamIrisSet CamIrisSet
        {
            get => _CamIrisSet;
            set => _CamIrisSet = value;
        }

        public CamIrisSet AudioData()
        {
            var isError = this.setData(ref _CamIrisSet);
            return _CamIrisSet;
        }
    }
}
