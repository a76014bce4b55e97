using Mconsole.Commom.Models;
using Prism.Unity;
using System.Collections.ObjectModel;

namespace Mconsole.Modules
{
    /// <summary>
    /// Base of the program's App (007 derives from it), so the screens here can reach the
    /// application's shared state without naming the program's assembly.
    /// </summary>
    public abstract class App : PrismApplication
    {
        /// <summary>
        /// The file the current design works on.
        /// </summary>
        public TargetMess TarMess { get; } = new TargetMess();

        /// <summary>
        /// The device menu the start builds (the program's DataControl.MenuList).
        /// </summary>
        public abstract ObservableCollection<MenuInfo> MenuList { get; }
    }

    public class TargetMess
    {
        public string TargetFilePath { get; set; }
    }
}
