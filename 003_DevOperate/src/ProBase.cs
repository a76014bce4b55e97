/*
 * Base for the bindable parameter wrappers: holds Preset and DevModule, tagged ByteData 1 and 2,
 * and the payload-carrying wrappers here follow these with a payload tagged ByteData 3.
 */
using AppHelper.Attributes;
using DevOperate.Interfaces;
using Prism.Mvvm;

namespace DevOperate
{
    public class ProBase : BindableBase
    {
        private Preset _preset;
        private DevModule _devModule;
        [ByteData(1)]
        public Preset Preset
        {
            get => _preset;
            set => SetProperty(ref _preset, value);
        }

        [ByteData(2)]
        public DevModule DevModule
        {
            get => _devModule;
            set => SetProperty(ref _devModule, value);
        }

        /// <summary>
        /// 项目名称
        /// </summary>
        public string ProName { get; set; }

        /// <summary>
        /// 序号(通道)
        /// </summary>
        public int Index { get; set; }

        /// <summary>
        /// 通道数与采样率
        /// </summary>
        public int Channels { get; set; }

        /// <summary>
        /// Like ProName, Index and Channels, this is an auto-property, so assigning it raises no
        /// PropertyChanged, unlike Preset and DevModule.
        /// </summary>
        public int Sample_Freq { get; set; }
    }
}
