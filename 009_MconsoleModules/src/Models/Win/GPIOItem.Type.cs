using System.Collections.ObjectModel;
using DevOperate;
using Mconsole.Commom.Interface;
using Mconsole.Commom.Models.Win;

namespace Mconsole.Modules.Models.Win
{
    /// <summary>
    /// A GPIO of the GPIO dialog's list, made from its type list row: its sides and what choosing
    /// it does (its rows are loaded for change while it can be picked, else none are shown).
    /// </summary>
    public partial class GPIOItem
    {
        public GPIOItem(IDataAccess<TypeModel> dataAccess, TypeModel type, bool isOn)
        {
            GpioTypeModel = type;
            ProName = type.Type;
            Value = type.Value;
            SelectGPIOType = new ItemOperate { ProName = type.Type, Id = type.Value, Operate = type.IsEnabled ? ItemOeprationEnum.UpDate : ItemOeprationEnum.NoChange };
        }

        public TypeModel GpioTypeModel { get; }

        public ObservableCollection<ItemOperate> GPIOSide { get; set; }

        public ItemOperate SelectGPIOType { get; set; }
    }
}
