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
using Mconsole.Services;
using System;
using System.Collections.Generic;
using System.Linq;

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

        /// <summary>The panel of the given channel key, on the current device's outputs.</summary>
        public OutPutViewModel(string key) {
            Key = key;
            ChannelType = Enum_Channel_Type.Out;
            FunctionCommand = new DelegateCommand<object>(FunctionClick);
            CreateData();
        }

        /// <summary>The panel with its close callback and no channel key.</summary>
        public OutPutViewModel(Action action) : this(string.Empty) {
            RegisterClose(action);
        }

        /// <summary>
        /// One row per output gain of the device; a gain typed into a row is sent (TypedGainCommand),
        /// and each row asks the device for its gain, whose answer replaces the row's.
        /// </summary>
        public override void CreateData() {
            OutPutList = new ObservableCollection<OutPutModel>((CurMess?.Gain_Out_List ?? new Dictionary<string, ProGain>()).Select(item =>
                new OutPutModel { Channal = item.Key, GainValue = item.Value, GainLimit = CurMess.Gain_Limit_Out_List?.GetValueOrDefault(item.Key),
                    Chanel_Name = CurMess.Out_ChannelNames?.GetValueOrDefault(item.Key), IsSelect = item.Key == Key }));
            foreach (OutPutModel model in OutPutList)
                DevOperateRelevantMethod.Instance?.ReadGain(CurDevRel, model.GainValue);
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
        /// <summary>A row's "..." selects it.</summary>
        private void FunctionClick(object sender) {
            foreach (OutPutModel item in OutPutList ?? new ObservableCollection<OutPutModel>())
                item.IsSelect = item == sender;
        }
    }
}
