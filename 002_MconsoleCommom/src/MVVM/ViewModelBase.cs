using Prism.Mvvm;

namespace  Mconsole.Commom.MVVM
{
    /// <summary>
    /// This class contains all public/protected methods/events members of its base implementation
    /// </summary>
    public abstract class ViewModelBase: BindableBase
    {

    }

}
