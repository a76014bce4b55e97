/*
 * Wraps a CamTrackCommParamSet payload, tagged ByteData(3), for ProBase. Clone yields a copy that
 * owns its own payload, and AudioData returns the field after the inherited setData has worked on
 * it by ref.
 */
using System;
using AppHelper;
using AppHelper.Attributes;
using Prism.Mvvm;
using DevOperate.Interfaces;

namespace DevOperate
{
    public class ProCamTrackCommParamSet : ProBase, ICloneable, IAudioData<CamTrackCommParamSet>
    {
        CamTrackCommParamSet _CamTrackCommParamSet;
        [ByteData(3)]
        public CamTrackCommParamSet CamTrackCommParamSet
        {
            get => _CamTrackCommParamSet;
            set => _CamTrackCommParamSet = value;
        }

        public object Clone()
        {
            ProCamTrackCommParamSet pre = this.MemberwiseClone() as ProCamTrackCommParamSet;
            // Replaces the reference that MemberwiseClone shared, so edits to the copy's payload
            // don't reach the original; throws NullReferenceException while the payload is null.
            pre.CamTrackCommParamSet = this._CamTrackCommParamSet.Clone() as CamTrackCommParamSet;
            return pre;
        }

        public CamTrackCommParamSet AudioData()
        {
            var isError = this.setData(ref _CamTrackCommParamSet);
            return _CamTrackCommParamSet;
        }
    }


   
}
