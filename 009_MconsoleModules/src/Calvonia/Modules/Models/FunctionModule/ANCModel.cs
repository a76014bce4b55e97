/*
 * Keeps an ANC module's channel name, channel setting and mixer object. Each assignment is
 * reported through the base Changed under its own DevConstants key and is also raised as a
 * property change.
 */
using DevOperate;
using Mconsole.Modules.Models.FunctionModule;

namespace Calvonia.Modules.Models.FunctionModule
{
    public class ANCModel: FunctionModelBase
    {
        private ProChanel_Name_Set _chanel_Name;
        public ProChanel_Name_Set Chanel_Name
        {
            get { return _chanel_Name; }
            set
            {
                _chanel_Name = value;
                // Unlike the other two setters, this one passes the whole model to Changed rather
                // than the new name object.
                Changed(DevConstants.Channel_Name_Set,this);
                RaisePropertyChanged();
            }
        }


        private ProANC_Channel_Set _ANC_Channel_Set;

        public ProANC_Channel_Set ANC_Channel_Set
        {
            get { return _ANC_Channel_Set; }
            set { _ANC_Channel_Set = value;
                Changed(DevConstants.ANC_Channel,value);
                RaisePropertyChanged();
            }
        }


        private ProMixer _mixer;

        public ProMixer Mixer
        {
            get { return _mixer; }
            set
            {
                _mixer = value;
           
                // Bindings are notified first and Changed runs second, which is the reverse of the
                // order used by the other setters in this class.
                RaisePropertyChanged();
                Changed(DevConstants.Mixer, value);
            }
        }




    }
}
