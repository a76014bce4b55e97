/*
 * A bindable model for an output's settings: its source block, strings named for the output,
 * analog, AES/EBU and Dante modes, an output flag, a selection-enabled flag, an index kept as a
 * string, and a list of combo items. Every property is backed by a field and set through
 * SetProperty, so bindings are notified only when a value actually changes.
 */
using DevOperate;
using Prism.Mvvm;
using System.Collections.ObjectModel;
using System.Web.Script.Serialization;

namespace Mconsole.Modules.Models.FunctionModule
{
    public class OutPutSettingModel : FunctionModelBase
    {
        private ProSource _proSourceValue;
        private string _outPutModel;
        private string _analogModel;
        private string _aes_EBUModel;
        private string _danteModel;
        private bool _isOutPut;
        private bool _isSelectEnable;
        private string _index;
        private ObservableCollection<ComboxIsEnableItem> _cobList;

        public OutPutSettingModel()
        {
            
        }
        
        public ProSource ProSourceValue
        {
            get { return _proSourceValue; }
            set { SetProperty(ref _proSourceValue, value); }
        }
        public string OutPutModel
        {
            get { return _outPutModel; }
            set { SetProperty(ref _outPutModel, value); }
        }
        public string Analog
        {
            get { return _analogModel; }
            set { SetProperty(ref _analogModel, value); }
        }
        public string AES_EBUModel
        {
            get { return _aes_EBUModel; }
            set { SetProperty(ref _aes_EBUModel, value); }
        }
        public string DanteModel
        {
            get { return _danteModel; }
            set { SetProperty(ref _danteModel, value); }
        }
        
        public bool IsOutPut
        {
            get { return _isOutPut; }
            set { SetProperty(ref _isOutPut, value); }
        }
        public bool IsSelectEnable
        {
            get { return _isSelectEnable; }
            set { SetProperty(ref _isSelectEnable, value); }
        }
        public string Index
        {
            get { return _index; }
            set { SetProperty(ref _index, value); }
        }
        /// <summary>
        /// Only replacing the list notifies through this property; items added to or removed from
        /// the same collection are reported by that collection's own CollectionChanged.
        /// </summary>
        public ObservableCollection<ComboxIsEnableItem> CobList
        {
            get { return _cobList; }
            set { SetProperty(ref _cobList, value); }
        }
    }
}
