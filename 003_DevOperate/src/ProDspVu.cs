/*
 * Wraps a DspVu on ProBase; AudioData hands back the stored instance itself, and the setter
 * notifies only when the value changes.
 */
using AppHelper.Attributes;
using DevOperate.Interfaces;
using Prism.Mvvm;

namespace DevOperate
{
    public class ProDspVu : ProBase, IAudioData<DspVu>
    {
        private DspVu _dspVu;

        public DspVu DspVu
        {
            get => _dspVu;
            set => SetProperty(ref _dspVu, value);
        }

        /// <inheritdoc />
        public DspVu AudioData()
        {
            return DspVu;
        }
    }
}
