/*
 * Wraps a CamPresetSet payload for ProBase: AudioData passes the field by ref to the inherited
 * setData, then returns the field, which that call may have replaced.
 */
using AppHelper;
using AppHelper.Attributes;
using DevOperate.Interfaces;
using Prism.Mvvm;

namespace DevOperate
{
    public class ProCamPresetSet : ProBase, IAudioData<CamPresetSet>
    {
        private CamPresetSet _CamPresetSet;
        public CamPresetSet CamPresetSet
        {
            get => _CamPresetSet;
            set => _CamPresetSet = value;
        }

        public CamPresetSet AudioData()
        {
            var isError = this.setData(ref _CamPresetSet);
            return _CamPresetSet;
        }
    }
}
