/*
 * Describes one curve to be drawn on the FIR chart: its key, brush and width, and its values as a
 * raw float array, as lists of FirLineItem pairs and as WPF Point arrays, plus a visibility flag
 * and a magnitude-or-phase tag. The properties are plain auto-properties with no change
 * notification, so a view bound to them will not refresh when a value is replaced; callers fill
 * them in and hand the object over.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace Mconsole.Modules.Models.FIR
{
    public partial class FIRChartModel
    {
        /// <summary>
        /// 数据主键
        /// </summary>
        public string Key
        {
            set;
            get;
        }
        /// <summary>
        /// 线条颜色
        /// </summary>
        public Brush LineBrush
        {
            set;
            get;
        }

        /// <summary>
        /// 线宽
        /// </summary>
        public int LineSize
        {
            set;
            get;
        }

        /// <summary>
        /// 曲线数据
        /// </summary>
        public float[] DataList
        {
            set;
            get;
        }

        /// <summary>
        /// 逐点线条数据
        /// </summary>
        public List<FirLineItem> DataPoints
        {
            set;
            get;
        }

        /// <summary>
        /// 幅值坐标
        /// </summary>
        public List<FirLineItem> MagPoints
        {
            set;
            get;
        }

        /// <summary>
        /// Phase counterpart to MagPoints; nothing here keeps the two lists the same length.
        /// </summary>
        public List<FirLineItem> PhasePoints
        {
            set;
            get;
        }

        public int FS
        {
            set;
            get;
        }

        /// <summary>
        /// 是否是显示
        /// </summary>
        public bool IsShow
        {
            set;
            get;
        }

        public Enum_FIRLineType MagOrPhase
        {
            set;
            get;
        }

        /// <summary>
        /// 幅值数据
        /// </summary>
        public Point[] MagLineData
        {
            set;
            get;
        }

        /// <summary>
        /// 相位数据
        /// </summary>
        public Point[] PhaseLineData
        {
            set;
            get;
        }

        public Point[] Points
        {
            set;
            get;

        }


    }
}
