/*
 * Extends the limit-settings model with the channel values that AMPStateModel also holds, plus a
 * group identifier and a view-enable state. One object can therefore back a view that shows
 * settings and values together. Commands, events and the Impedance array come from the base class,
 * and each setter here uses the inherited SetProperty.
 */
using DevOperate;
using Mconsole.Controls;
using Mconsole.Modules.Models.AMP;
using Prism.Mvvm;

namespace Mconsole.Modules.Models.FunctionModule.AMP
{
    public partial class ProAMPLimitModel : AMPLimitStateModel
    {
        #region Private
        private ProAMPImpedance _AMPImpedance;
        private ArrayFloatModel _power;
        private ArrayFloatModel _voltage;
        private ArrayFloatModel _electricCurrent;
        private ArrayFloatModel _temperature;
        private ArrayByteModel _AMP_STA;
        private LimitVU _LimitVU;
        /// <summary>
        /// The identifier is stored as text. Nothing here parses it or requires it to be unique.
        /// </summary>
        private string _groupGuid;
        private AmpViewEnable _ViewEnable;
        #endregion

        #region Prop        
        public ProAMPImpedance AMPImpedance { get { return _AMPImpedance; } set { SetProperty<ProAMPImpedance>(ref this._AMPImpedance, value); } }
        public ArrayFloatModel Power { get { return _power; } set { SetProperty<ArrayFloatModel>(ref this._power, value); } }
        public ArrayFloatModel Voltage { get { return _voltage; } set { SetProperty<ArrayFloatModel>(ref this._voltage, value); } }
        public ArrayFloatModel ElectricCurrent { get { return _electricCurrent; } set { SetProperty<ArrayFloatModel>(ref this._electricCurrent, value); } }
        public ArrayFloatModel Temperature { get { return _temperature; } set { SetProperty<ArrayFloatModel>(ref this._temperature, value); } }
        public ArrayByteModel AMP_STA { get { return _AMP_STA; } set { SetProperty<ArrayByteModel>(ref this._AMP_STA, value); } }
        public LimitVU LimitVU { get { return _LimitVU; } set { SetProperty(ref this._LimitVU, value); } }
        public string GroupGuid { get { return _groupGuid; } set { SetProperty(ref this._groupGuid, value); } }
        /// <summary>
        /// Replacing the whole object notifies bindings. Changes made inside it are not reported
        /// through this property.
        /// </summary>
        public AmpViewEnable ViewEnable { get { return _ViewEnable; } set { SetProperty(ref this._ViewEnable, value); } }
        #endregion


    }
}
