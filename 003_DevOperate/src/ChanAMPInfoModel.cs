/*
 * Holds power, voltage, dBu, sensitivity and reference impedance figures as floats: power, voltage
 * and dBu each have a current value with a maximum, minimum and step; sensitivity has a value and
 * a minimum; reference impedance has a range and a step. Each property reads and writes its
 * backing field directly, with no range check, no rounding to the step and no change notification,
 * so keeping a value between its Min and Max is up to the caller. Every property carries
 * JsonIgnore, so under Newtonsoft's default handling none of these values are written to or read
 * from JSON. The class derives from ProBaseModel and implements IMid through Mid.
 */
using Prism.Mvvm;
using DevOperat;
using DevOperate.Interfaces;
using Newtonsoft.Json;

namespace DevOperate
{
    public class ChanAMPInfoModel : ProBaseModel, IMid
    {
        /// <summary>
        /// All fields start at 0, so until something sets them each Min and Max pair, such as
        /// PowerMin and PowerMax, reads 0 and 0, and a step of 0 would leave a value unchanged if
        /// added to it.
        /// </summary>
        private float _power;
        private float _powerMax;
        private float _powerMin;
        private float _powerStep;
        private float _uMax;
        private float _u;
        private float _uMin;
        private float _uStep;
        private float _dBuMax;
        private float _dBuMin;
        /// <summary>
        /// Sensitivity pairs with a minimum only; there is no maximum or step field for it in this
        /// class.
        /// </summary>
        private float _sensitivity;
        private float _sensitivityMin;
        private float _dBu;
        private float _dBuStep;
        /// <summary>
        /// Reference impedance has step, maximum and minimum fields but no current-value field in
        /// this class.
        /// </summary>
        private float _refImpedanceStep;
        private float _refImpedanceMax;
        private float _refImpedanceMin;

        /// <summary>
        /// 功率
        /// </summary>
        [JsonIgnoreAttribute]
        public float Power { get { return _power; } set { _power = value; } }

        /// <summary>
        /// 功率最大值
        /// </summary>
        [JsonIgnoreAttribute]
        public float PowerMax { get { return _powerMax; } set { _powerMax = value; } }

        /// <summary>
        /// 功率最小值
        /// </summary>
        [JsonIgnoreAttribute]
        public float PowerMin { get { return _powerMin; } set { _powerMin = value; } }

        /// <summary>
        /// 功率步长
        /// </summary>
        [JsonIgnoreAttribute]
        public float PowerStep { get { return _powerStep; } set { _powerStep = value; } }

        /// <summary>
        /// 电压最大值
        /// </summary>
        [JsonIgnoreAttribute]
        public float UMax { get { return _uMax; } set { _uMax = value; } }

        /// <summary>
        /// 电压
        /// </summary>
        [JsonIgnoreAttribute]
        public float U { get { return _u; } set { _u = value; } }

        /// <summary>
        /// 电压最小值
        /// </summary>
        [JsonIgnoreAttribute]
        public float UMin { get { return _uMin; } set { _uMin = value; } }

        /// <summary>
        /// 电压步长
        /// </summary>
        [JsonIgnoreAttribute]
        public float UStep { get { return _uStep; } set { _uStep = value; } }

        /// <summary>
        /// dBu最大值
        /// </summary>
        [JsonIgnoreAttribute]
        public float dBuMax { get { return _dBuMax; } set { _dBuMax = value; } }

        /// <summary>
        /// dBu最小值
        /// </summary>
        [JsonIgnoreAttribute]
        public float dBuMin { get { return _dBuMin; } set { _dBuMin = value; } }

        /// <summary>
        /// 灵敏度
        /// </summary>
        [JsonIgnoreAttribute]
        public float Sensitivity { get { return _sensitivity; } set { _sensitivity = value; } }

        /// <summary>
        /// 灵敏度最小值
        /// </summary>
        [JsonIgnoreAttribute]
        public float SensitivityMin { get { return _sensitivityMin; } set { _sensitivityMin = value; } }

        /// <summary>
        /// dBu
        /// </summary>
        [JsonIgnoreAttribute]
        public float dBu { get { return _dBu; } set { _dBu = value; } }

        /// <summary>
        /// dBu步长
        /// </summary>
        [JsonIgnoreAttribute]
        public float dBuStep { get { return _dBuStep; } set { _dBuStep = value; } }

        /// <summary>
        /// 参考阻抗步长
        /// </summary>
        [JsonIgnoreAttribute]
        public float RefImpedanceStep { get { return _refImpedanceStep; } set { _refImpedanceStep = value; } }

        /// <summary>
        /// 参考阻抗最大值
        /// </summary>
        [JsonIgnoreAttribute]
        public float RefImpedanceMax { get { return _refImpedanceMax; } set { _refImpedanceMax = value; } }

        /// <summary>
        /// 参考阻抗最小值
        /// </summary>
        [JsonIgnoreAttribute]
        public float RefImpedanceMin { get { return _refImpedanceMin; } set { _refImpedanceMin = value; } }

        /// <summary>
        /// Fulfils IMid with a body that does nothing.
        /// </summary>
        public void Mid() { }
    }
}
