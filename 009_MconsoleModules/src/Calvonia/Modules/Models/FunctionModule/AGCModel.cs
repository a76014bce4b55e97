/*
 * Holds the device settings for one AGC module. Each of the three setters stores the new object,
 * calls the base Changed with its own DevConstants key and that object, and then raises property
 * change for bindings.
 */
using DevOperate;
using Mconsole.Modules.Models.FunctionModule;

namespace Calvonia.Modules.Models.FunctionModule
{
    public  class AGCModel:FunctionModelBase
    {

        private ProAGC _agc;

        /// <summary>
        /// No setter compares the old and new values, so assigning the same instance again still
        /// runs Changed and notifies bindings.
        /// </summary>
        public ProAGC AGC
        {
            get { return _agc; }
            set { _agc = value; Changed(DevConstants.AGC, value);
                RaisePropertyChanged();
            }
        }

        private ProBypass  _bypasValue;
        public ProBypass BypassValue
        {
            get { return _bypasValue; }
            set { _bypasValue = value; Changed(DevConstants.RouterBypass, value);
                RaisePropertyChanged();
            }
        }

        private ProChanel_Name_Set _chanel_Name;
        public ProChanel_Name_Set Chanel_Name
        {
            get { return _chanel_Name; }
            set
            {
                _chanel_Name = value;
               Changed(DevConstants.Channel_Name_Set, value);
                RaisePropertyChanged();
            }
        }


    }

}
