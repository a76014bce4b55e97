/*
 * Holds an amplifier's limit settings: work mode, output mode, switch state, impedance and upper
 * limits for voltage, current and power. Each of these seven carries a ByteData ordinal 1 to 7 and
 * a PresetData key, and raises property-change notification through SetProperty. Index has neither
 * attribute nor notification. Clone returns a field-by-field copy.
 */
using AppHelper.Attributes;
using Prism.Mvvm;
using System;

namespace DevOperate
{
    /// <summary>
    /// 电压 电流 功率限制
    /// </summary>
    public class AMP_V_I_P_Upper : BindableBase
    {
        public byte Index { get; set; } = 0;

        private Byte _Workmode = 0;
        /// <summary>
        /// 1工作模式
        /// </summary>
        [PresetData("work_mode")]
        [ByteData(1)]
        public Byte Workmode
        {
            get { return _Workmode; }
            set { SetProperty(ref _Workmode, value); }
        }

        private Byte _OutMode = 0;
        /// <summary>
        /// 2输出模式   //AMP_OUT_MODE
        /// </summary>
        [PresetData("amp_out_mode")]
        [ByteData(2)]
        public Byte OutMode
        {
            get { return _OutMode; }
            set { SetProperty(ref _OutMode, value); }
        }

        /// <summary>
        /// On_Off is 16 bits wide, while the two modes before it are single bytes and the four
        /// values after it are floats.
        /// </summary>
        private UInt16 _On_Off = 0;
        /// <summary>
        /// 3开关
        /// </summary>
        [PresetData("on_off")]
        [ByteData(3)]
        public UInt16 On_Off
        {
            get { return _On_Off; }
            set { SetProperty(ref _On_Off, value); }
        }

        /// <summary>
        /// The four float settings from Impedance to Power_Upper start at zero and are not
        /// range-checked here; any float, including a negative one or NaN, is stored as given.
        /// </summary>
        private float _Impedance = 0;
        /// <summary>
        /// 4阻抗    impedance
        /// </summary>
        [PresetData("impedance")]
        [ByteData(4)]
        public float Impedance
        {
            get { return _Impedance; }
            set { SetProperty(ref _Impedance, value); }
        }

        private float _Voltage_Upper = 0;
        /// <summary>
        /// 5电压上限
        /// </summary>
        [PresetData("volt_upper")]
        [ByteData(5)]
        public float Voltage_Upper
        {
            get { return _Voltage_Upper; }
            set { SetProperty(ref _Voltage_Upper, value); }
        }

        private float _Current_Upper = 0;
        /// <summary>
        /// 6电流上限
        /// </summary>
        [PresetData("curr_upper")]
        [ByteData(6)]
        public float Current_Upper
        {
            get { return _Current_Upper; }
            set { SetProperty(ref _Current_Upper, value); }
        }

        private float _Power_Upper = 0;
        /// <summary>
        /// 7功率上限
        /// </summary>
        [PresetData("pow_upper")]
        [ByteData(7)]
        public float Power_Upper
        {
            get { return _Power_Upper; }
            set { SetProperty(ref _Power_Upper, value); }
        }


        /******************************************************************************/
        #region 深复制
        public object Clone()
        {
            // Every field this class declares is a value type, so the copy's settings change
            // independently of the original's.
            return this.MemberwiseClone() as AMP_V_I_P_Upper;
        }
        #endregion
    }
}
