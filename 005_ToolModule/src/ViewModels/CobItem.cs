/*
 * Holds a display name and a string value as a plain pair, without logic.
 */
namespace ToolModule.ViewModels
{
    public class CobItem
    {
        public string Name { get; set; }

        public string Value { get; set; }
    }
}
