/*
 * An import task that adds nothing to the shared update-task progress state.
 */
namespace ToolModule.Models
{
    public class ImPortModel: UpdateTaskBase
    {
        public ImPortModel():base() { }
    }
}
