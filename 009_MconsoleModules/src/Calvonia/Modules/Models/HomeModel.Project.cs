using Mconsole.Services;

namespace Calvonia.Modules.Models
{
    public partial class HomeModel
    {
        /// <summary>
        /// The project the home page belongs to.
        /// </summary>
        public ProjectInfo ProjectInfo { get; set; } = new ProjectInfo();
    }
}
