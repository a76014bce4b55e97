/*
 * Bindable snapshot of one amplifier channel's values: name, impedance setting, power, voltage,
 * current, an impedance array, temperature, status bytes, work mode and LimitVU. It has no logic
 * of its own. Each setter calls Prism's SetProperty, which raises PropertyChanged only when the
 * assigned object differs from the stored one.
 */
using Mconsole.Modules.Models.AMP;
using DevOperate;
using Mconsole.Commom;

using Prism.Mvvm;
using Prism.Commands;

namespace Mconsole.Modules.Models.FunctionModule.AMP
{
    public class AMPStateModel : BindableBase
    {
        #region Private
        private ProChanel_Name_Set _chanel_Name;
        /// <summary>
        /// There are two impedance members: this one of type ProAMPImpedance, and Impedance, an
        /// ArrayFloatModel. They are separate fields, and setting one does not touch the other.
        /// </summary>
        private ProAMPImpedance _AMPImpedance;
        private ArrayFloatModel _power;
        private ArrayFloatModel _voltage;
        private ArrayFloatModel _electricCurrent;
        private ArrayFloatModel _impedance;
        private ArrayFloatModel _temperature;
        private ArrayByteModel _AMP_STA;
        private WorkModeModel _workModeJob;
        private LimitVU _LimitVU;
        #endregion

        #region Prop
        public ProChanel_Name_Set Chanel_Name { get { return _chanel_Name; } set { SetProperty<ProChanel_Name_Set>(ref this._chanel_Name, value); } }
        public ProAMPImpedance AMPImpedance { get { return _AMPImpedance; } set { SetProperty<ProAMPImpedance>(ref this._AMPImpedance, value); } }
        /// <summary>
        /// Each array model is held by reference, so updating its contents in place does not raise
        /// PropertyChanged for this property.
        /// </summary>
        public ArrayFloatModel Power { get { return _power; } set { SetProperty<ArrayFloatModel>(ref this._power, value); } }
        public ArrayFloatModel Voltage { get { return _voltage; } set { SetProperty<ArrayFloatModel>(ref this._voltage, value); } }
        public ArrayFloatModel ElectricCurrent { get { return _electricCurrent; } set { SetProperty<ArrayFloatModel>(ref this._electricCurrent, value); } }
        public ArrayFloatModel Impedance { get { return _impedance; } set { SetProperty<ArrayFloatModel>(ref this._impedance, value); } }
        public ArrayFloatModel Temperature { get { return _temperature; } set { SetProperty<ArrayFloatModel>(ref this._temperature, value); } }
        public ArrayByteModel AMP_STA { get { return _AMP_STA; } set { SetProperty<ArrayByteModel>(ref this._AMP_STA, value); } }
        public WorkModeModel WorkModeJob { get { return _workModeJob; } set { SetProperty(ref this._workModeJob, value); } }
        public LimitVU LimitVU { get { return _LimitVU; } set { SetProperty(ref this._LimitVU, value); } }
        #endregion
    }
}
