/*
 * Stores an AutoMix module's channel name and input setting. Each setter saves the value, calls
 * Changed with a DevConstants key and then raises property change.
 */
using DevOperate;
using Mconsole.Modules.Models.FunctionModule;

namespace Calvonia.Modules.Models.FunctionModule
{
    public class AutoMixModel: FunctionModelBase
    {
        private ProChanel_Name_Set _chanel_Name;
        public ProChanel_Name_Set Chanel_Name
        {
            get { return _chanel_Name; }
            set
            {
                _chanel_Name = value;
                // Passes the model itself, so the handler gets the whole object, while AutoMix_In
                // passes only its new value.
                Changed(DevConstants.Channel_Name_Set, this);
                RaisePropertyChanged();
            }
        }
        private ProAutoMix_In_Set _autoMix_In;

        public ProAutoMix_In_Set AutoMix_In
        {
            get { return _autoMix_In; }
            set
            { 
                _autoMix_In = value;
                Changed(DevConstants.AutoMix_In_Set, value);
                RaisePropertyChanged();
            }
        }



    }
}
