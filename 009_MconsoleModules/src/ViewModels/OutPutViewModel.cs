using DevOperate;
using Mconsole.Commom;
using Mconsole.Commom.MVVM;
using Mconsole.Modules.Models.FunctionModule;
using Prism.Commands;
using Prism.Events;
using Prism.Regions;
using System.Collections.ObjectModel;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Mconsole.Commom.Models;
using Prism.Ioc;

namespace Mconsole.Modules.ViewModels {
    /// <summary>
    /// Output channel page: lists output channels and routes function clicks through
    /// FunctionCommand.
    /// </summary>
    public class OutPutViewModel : FunctionViewModelBase {
        private ObservableCollection<OutPutModel> outPutList;

        /// <summary>
        /// Takes object so any control can pass its own parameter without a cast in the binding.
        /// </summary>
        public DelegateCommand<object> FunctionCommand { get; }
        /// <summary>
        /// Replacing the list raises a change notice so the bound view swaps to the new collection.
        /// </summary>
        public ObservableCollection<OutPutModel> OutPutList {
            get {
                return outPutList;
            }
            set {
                outPutList = value;
                RaisePropertyChanged();
            }
        }

        public override void CreateData() {
            
        }
        // 私有方法及其它
        /// <summary>
        /// 检查写传addId，接收只改值
        /// 一旦调节Gain、Delay、Level，同时向反向三联关联的那对通道发送调节命令，
        /// </summary>
        /// <param name="channel"></param>
        private void SliderChangeMethod(string channel) {
           
        }
        /// <summary>
        /// 检查写传aadId，接收只改值
        /// </summary>
        private void SliderTiemMethod(object sender, ElapsedEventArgs e) {
            
        }
        private void FunctionClick(object sender) {
        }
    }
}
