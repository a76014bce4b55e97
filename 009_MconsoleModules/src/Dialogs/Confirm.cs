using Mconsole.Modules.Views;

namespace Mconsole.Modules.Dialogs
{
    /// <summary>The meeting pages' question dialog: the tips dialog, under the name they open.</summary>
    public class Confirm : TipsView
    {
    }

    /// <summary>The meeting pages' message dialog: the tips dialog, under the name they open.</summary>
    public class Messager : TipsView
    {
    }
}
