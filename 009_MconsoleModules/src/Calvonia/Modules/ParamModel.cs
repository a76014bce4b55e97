namespace Calvonia.Modules
{
    /// <summary>
    /// A display attribute of a mixer as the matrix screens read it (not the device's parameter row
    /// DevOperate.ParamModel): its width and its check state.
    /// </summary>
    public class ParamModel
    {
        public double WA { get; set; }
        public bool State { get; set; }
    }
}
