/*
 * Describes one navigation menu entry: name, title, icon geometry, a namespace string, and enable,
 * visible and selected flags. SubMenus holds entries of the same type, so the menu forms a tree.
 * Every property setter goes through SetProperty, so bound views update whenever a value actually
 * changes.
 */
using Prism.Mvvm;
using System.Collections.ObjectModel;
using System.Windows.Media;

namespace Calvonia.Modules.Models
{
    public class MenuInfoModel : BindableBase
    {
        private string name;
        private Geometry icon;
        private string title;
        private string nameSpace;
        private bool isEnable;
        private bool isVisable;
        private bool isSelected;
        private ObservableCollection<MenuInfoModel> subMenus;

        public string Name
        { get => name; set => SetProperty(ref name, value); }

        public Geometry Icon { get => icon; set => SetProperty(ref icon, value); }

        public string Title
        { get => title; set => SetProperty(ref title, value); }

        public string NameSpace { get => nameSpace; set => SetProperty(ref nameSpace, value); }

        public bool IsEnable
        { get => isEnable; set => SetProperty(ref isEnable, value); }

        public bool IsVisable
        { get => isVisable; set => SetProperty(ref isVisable, value); }

        public bool IsSelected
        { get => isSelected; set => SetProperty(ref isSelected, value); }

        /// <summary>
        /// Replacing the collection raises PropertyChanged; adding or removing children is
        /// announced by the ObservableCollection itself.
        /// </summary>
        public ObservableCollection<MenuInfoModel> SubMenus
        { get => subMenus; set => SetProperty(ref subMenus, value); }
    }
}
