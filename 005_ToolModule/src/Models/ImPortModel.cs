/*
 * Subclass of UpdateTaskBase that adds no members beyond a parameterless constructor.
 */
namespace ToolModule.Models
{
    public class ImPortModel : UpdateTaskBase
    {
        public ImPortModel()
        {
        }
    }
}
