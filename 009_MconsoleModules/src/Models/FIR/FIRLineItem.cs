namespace Mconsole.Modules.Models.FIR
{
    /// <summary>
    /// One chart point; AxleX is the horizontal coordinate and AxleY the vertical one.
    /// </summary>
    public class FirLineItem
    {
        /// <summary>
        /// 横向坐标
        /// </summary>
        public float AxleX { get; set; }

        /// <summary>
        /// 纵向坐标
        /// </summary>
        public float AxleY { get; set; }
    }
}
