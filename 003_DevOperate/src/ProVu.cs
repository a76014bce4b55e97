/*
 * Holds the level meter data as a DspVu in the block's ByteData(3) field and returns it through
 * AudioData.
 */
using System;
using AppHelper.Attributes;
using DevOperate.Interfaces;

namespace DevOperate
{
    /// <summary>
    /// 电平表
    /// </summary>
    public partial class ProVu : ProBase, ICloneable, IAudioData<DspVu>
    {
        private DspVu _vu = new DspVu();

        [ByteData(3)]
        public DspVu Vu
        {
            get => _vu;
            set => SetProperty(ref _vu, value);
        }

        public object Clone()
        {
            // The copy shares the DspVu and both parameter delegates with the original.
            return (ProVu)MemberwiseClone();
        }

        public DspVu AudioData()
        {
            return Vu;
        }
    }
}
