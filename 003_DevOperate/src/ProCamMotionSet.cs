/*
 * Wraps a CamMotionSet payload for ProBase: AudioData passes the field by ref to the inherited
 * setData, then returns the field, which that call may have replaced.
 */
using AppHelper;
using AppHelper.Attributes;
using DevOperate.Interfaces;
using Prism.Mvvm;

namespace DevOperate
{
    public class ProCamMotionSet : ProBase, IAudioData<CamMotionSet>
    {
        private CamMotionSet _CamMotionSet;
        public CamMotionSet CamMotionSet
        {
            get => _CamMotionSet;
            set => _CamMotionSet = value;
        }

        public CamMotionSet AudioData()
        {
            var isError = this.setData(ref _CamMotionSet);
            return _CamMotionSet;
        }
    }
}
