/*
 * Keeps one delay module's ProDelay setting and channel name. Each setter saves the object, calls
 * Changed with its DevConstants key and that object, and then raises property change.
 */
using DevOperate;
using Mconsole.Modules.Models.FunctionModule;

namespace Calvonia.Modules.Models.FunctionModule
{
    public  class DelayItemModel: FunctionModelBase
    {
        private ProDelay _proDelayValue;
        public ProDelay ProDelayValue
        {
            get { return _proDelayValue; }
            set
            {
                // Reassigning the same ProDelay instance still calls Changed, because no equality
                // check runs.
                _proDelayValue = value;
                Changed(DevConstants.Delay, value);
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
