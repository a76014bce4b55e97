using SQLite;

namespace DevOperate
{
    /// <summary>
    /// The names the GPIO dialog reads a type list row by: the list it belongs to (param_type),
    /// its value (param_value as a number), its position (index), its note (remarks) and whether
    /// it can still be picked. None is a column of its own.
    /// </summary>
    public partial class TypeModel
    {
        [Ignore]
        public string TypeName { get => param_type; set => param_type = value; }
        [Ignore]
        public int Value { get => int.TryParse(param_value, out int v) ? v : 0; set => param_value = value.ToString(); }
        [Ignore]
        public int Id { get => int.TryParse(index, out int i) ? i : 0; set => index = value.ToString(); }
        [Ignore]
        public string Type { get => param_name; set => param_name = value; }
        [Ignore]
        public string Note { get => remarks; set => remarks = value; }
        [Ignore]
        public bool IsEnabled { get; set; }
    }
}
