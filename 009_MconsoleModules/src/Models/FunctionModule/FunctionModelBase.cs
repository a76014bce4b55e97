/*
 * The shared bindable base for the function models holds a name, a channel string, an enabled flag
 * and a work-mode object. Each is set through SetProperty, so PropertyChanged fires only on a real
 * change.
 */
using DevOperate;
using Prism.Mvvm;
using System.Web.Script.Serialization;

namespace Mconsole.Modules.Models.FunctionModule
{
    public partial class FunctionModelBase : BindableBase
    {
        private string _proname;

        private string _channal;

        private bool _Isenabled;

        private WorkModeModel _workModeJob;

        public string ProName
        {
            get { return _proname; }
            set { SetProperty(ref _proname, value);}
        }

        public string Channal
        {
            get { return _channal; }
            set { SetProperty(ref _channal, value); }
        }

        public bool IsEnabled
        {
            get { return _Isenabled; }
            set { SetProperty(ref _Isenabled, value); }
        }

        /// <summary>
        /// Replacing the object notifies, but changes made inside the same WorkModeModel raise
        /// nothing through this property.
        /// </summary>
        public WorkModeModel WorkModeJob
        {
            get { return _workModeJob; }
            set { SetProperty(ref _workModeJob, value); }
        }
    }
}
