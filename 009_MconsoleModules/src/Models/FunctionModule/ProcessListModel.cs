/*
 * Models the signal-flow layout as rows of tiles. Each ProcessListModel row holds ProcessModel
 * tiles, and both create their WPF views lazily on first read and then cache them. A row's two
 * line views take the function code and channel type from its first tile's view model. ModuleList
 * must therefore be filled before ModuleView or MaskModuleView is first read; otherwise the views
 * are built with a null code and the default channel type, and kept.
 */
using Mconsole.Modules.Views;
using Prism.Mvvm;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace Mconsole.Modules.Models.FunctionModule
{
    /// <summary>
    /// 信号流程模块
    /// </summary>
    public class ProcessListModel : BindableBase
    {
        ObservableCollection<ProcessModel> _moduleList;
        MatrixLinesView _moduleView;
        MatrixMaskLinesView _maskmoduleView;
        bool _isShow;
        Thickness _margin;
        public ObservableCollection<ProcessModel> ModuleList { get => _moduleList; set => _moduleList = value; }
        public MatrixLinesView ModuleView { get => _moduleView ??= new MatrixLinesView(Row?.Code, Row?.ChannelType ?? default); set => _moduleView = value; }
        public MatrixMaskLinesView MaskModuleView { get => _maskmoduleView ??= new MatrixMaskLinesView(Row?.Code, Row?.ChannelType ?? default); set => _maskmoduleView = value; }
        /// <summary>The row's first tile: the line views are made for its function code and channel type when first shown.</summary>
        private ViewModels.ProcessViewModelBase Row => ModuleList?.FirstOrDefault()?.ViewModel;
        public bool IsShow { get=>_isShow; set=>_isShow=value; }
        public Thickness Margin { get => _margin; set => _margin = value; }
    }

    public class ProcessModel : BindableBase
    {
        Controls.Crl.ProcessButton _moduleView;
        bool _isShow;
        /// <summary>
        /// The tile's view, made from ViewName for ViewModel when first shown.
        /// </summary>
        public Controls.Crl.ProcessButton ModuleView { get => _moduleView ??= CreateView(); set => _moduleView = value; }
        public bool IsShow { get => _isShow; set => _isShow = value; }
        public string Key { get; set; }
        public ViewModels.ProcessViewModelBase ViewModel { get; set; }
        public string ViewName { get; set; }

        private Controls.Crl.ProcessButton CreateView()
        {
            // Resolves ViewName inside Mconsole.Modules.Views of this assembly and calls a
            // constructor taking code, channel and channel type. An unknown name, a null ViewModel
            // or a type that is not a ProcessButton throws.
            var view = (Controls.Crl.ProcessButton)System.Activator.CreateInstance(GetType().Assembly.GetType("Mconsole.Modules.Views." + ViewName), ViewModel.Code, ViewModel.Channel, ViewModel.ChannelType);
            view.DataContext = ViewModel;
            return view;
        }
    }
}
