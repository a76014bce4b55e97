using Prism.Mvvm;

namespace Mconsole.Commom.Models.Win
{
    /// <summary>
    /// What choosing an item does: load its rows for change, show none, or reset it.
    /// </summary>
    public enum ItemOeprationEnum
    {
        UpDate,
        NoChange,
        ReSet,
    }

    /// <summary>
    /// A choice of a list (a GPIO's side or type) with what choosing it does.
    /// </summary>
    public class ItemOperate : BindableBase
    {
        private string _proname;
        public string ProName { get => _proname; set => SetProperty(ref _proname, value); }
        public int Id { get; set; }
        public ItemOeprationEnum Operate { get; set; }
    }

    /// <summary>
    /// One entry of a parameter row's list: its name, its value and whether it is the chosen one.
    /// </summary>
    public class ComboxItemByte : BindableBase
    {
        private string _proname;
        public string ProName { get => _proname; set => SetProperty(ref _proname, value); }
        public ushort Value { get; set; }
        public bool IsChecked { get; set; }
    }
}
