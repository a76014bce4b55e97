using DevOperate;

namespace Mconsole.Modules.ViewModels
{
    /// <summary>
    /// A GPIO's parameter row as the GPIO dialog builds it from a type list row: the list and
    /// position it comes from, its value, its group, the names of the settings it touches
    /// (GPIOParameter) and the GPIO's settings as JSON (GPIOProParameter).
    /// </summary>
    public partial class GPIOItemModel
    {
        public GPIOItemModel()
        {
        }

        public GPIOItemModel(TypeModel row, int gpioId)
        {
            Id = row.Id;
            TypeName = row.TypeName;
            Name = ItemName = row.Type;
            DataGroup = row.lang_key;
            GPIOParameter = row.Note ?? "";
            SelectedByte = row.Value;
            GpioId = gpioId;
        }

        public int Id { get; set; }
        public string TypeName { get; set; }
        public string ItemName { get; set; }
        public string DataGroup { get; set; }
        public int SelectedByte { get; set; }
        public bool IsChecked { get; set; }
        public string CobmoItems { get; set; }
        public int GpioId { get; set; }
        public string GPIOParameter { get; set; }
        public string GPIOProParameter { get; set; }
    }
}
