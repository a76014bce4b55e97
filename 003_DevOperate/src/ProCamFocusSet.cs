/*
 * Wraps a CamFocusSet payload for ProBase: AudioData hands the field by ref to the inherited
 * setData and returns whatever the field holds afterwards, possibly a replaced object.
 */
using AppHelper;
using AppHelper.Attributes;
using DevOperate.Interfaces;
using Prism.Mvvm;

namespace DevOperate
{
    public class ProCamFocusSet : ProBase, IAudioData<CamFocusSet>
    {
        private CamFocusSet _CamFocusSet;
        public CamFocusSet CamFocusSet
        {
            get => _CamFocusSet;
            set => _CamFocusSet = value;
        }

        public CamFocusSet AudioData()
        {
            // Passed by ref so setData can fill or swap the field before it is returned.
            var isError = this.setData(ref _CamFocusSet);
            return _CamFocusSet;
        }
    }
}
