/*
 * Bindable "all" switches: noise gate and extender bypass, mute, phase, delay bypass, and PEQ,
 * compressor and limiter bypass. Each of the eight flags declared here starts as true. Each one
 * raises PropertyChanged through SetProperty only when it is set to a different value.
 */
using Prism.Mvvm;

namespace DevOperate
{
    public partial class TotalBypass: BindableBase
    {
        public bool NgBypassAll
        {
            get { return _ngBypassAll; }
            set { SetProperty(ref _ngBypassAll, value); }
        }
        /// <summary>
        /// The initializer makes a new instance read true before anything is assigned. Setting the
        /// flag back to true then raises no notification.
        /// </summary>
        private bool _ngBypassAll = true;

        public bool ExtenderBypassAll
        {
            get { return _extenderBypassAll; }
            set { SetProperty(ref _extenderBypassAll, value); }
        }
        private bool _extenderBypassAll = true;

        public bool MuteAll
        {
            get { return _muteAll; }
            set { SetProperty(ref _muteAll, value); }
        }
        private bool _muteAll = true;

        public bool PhaseAll
        {
            get { return _phaseAll; }
            set { SetProperty(ref _phaseAll, value); }
        }
        private bool _phaseAll = true;

        public bool DelayBypassAll
        {
            get { return _delayBypassAll; }
            set { SetProperty(ref _delayBypassAll, value); }
        }
        private bool _delayBypassAll = true;

        /// <summary>
        /// The property names spell "ByPass" with a capital P, unlike the other properties and the
        /// backing fields. Bindings must match the property spelling exactly.
        /// </summary>
        public bool PEQByPassAll
        {
            get { return _PEQBypassAll; }
            set { SetProperty(ref _PEQBypassAll, value); }
        }
        private bool _PEQBypassAll = true;

        public bool CompByPassAll
        {
            get { return _compBypassAll; }
            set { SetProperty(ref _compBypassAll, value); }
        }
        private bool _compBypassAll = true;

        public bool LimitByPassAll
        {
            get { return _limitBypassAll; }
            set { SetProperty(ref _limitBypassAll, value); }
        }
        private bool _limitBypassAll = true;
    }
}
