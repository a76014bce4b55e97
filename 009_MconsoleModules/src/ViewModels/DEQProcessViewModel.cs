namespace Mconsole.Modules.ViewModels
{
    /// <summary>
    /// View model for the equaliser block. It binds no parameters of its own; the base registers
    /// the preset lock and bypass listeners.
    /// </summary>
    public class DEQProcessViewModel : ProcessViewModelBase
    {
        public override void CreateData()
        {
            base.CreateData();
        }
    }
}
