
namespace Mconsole.Modules.ViewModels
{
    /// <summary>
    /// View model for the equaliser block. CreateData binds nothing here.
    /// </summary>
    public class DEQProcessViewModel : ProcessViewModelBase
    {
        public override void CreateData()
        {
        }
    }
}
