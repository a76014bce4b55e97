// Stand-in for Prism.Mvvm (Prism 8 is not served by the registry): the name-taking form of
// OnPropertyChanged that the DevOperate models call.
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Prism.Mvvm
{
    public abstract partial class BindableBase
    {
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
        }
    }
}
