/*
 * Adds one Visible flag to FunctionModelBase, stored without change notification.
 */
namespace Mconsole.Modules.Models.FunctionModule
{
    public class MatrixChanItem : FunctionModelBase
    {
        bool _Visible;

        public bool Visible { get => _Visible; set => _Visible = value; }
    }
}
