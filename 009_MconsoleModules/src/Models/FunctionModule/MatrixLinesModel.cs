/*
 * Describes one line segment from (X1, Y1) to (X2, Y2) for a Channel, with a show flag. Although
 * it derives from BindableBase, its setters raise no change notification.
 */
using Prism.Mvvm;

namespace Mconsole.Modules.Models.FunctionModule
{
    public partial class MatrixLinesModel : BindableBase
    {
        bool _isShow;
        double _x1;
        double _y1;
        double _x2;
        double _y2;

        public string Channel { get; set; }
        public bool IsShow { get => _isShow; set => _isShow = value; }

        public double X1 { get => _x1; set => _x1 = value; }
        public double Y1 { get => _y1; set => _y1 = value; }
        public double X2 { get => _x2; set => _x2 = value; }
        public double Y2 { get => _y2; set => _y2 = value; }

    }
}
