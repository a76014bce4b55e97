using DevOperate;
using Mconsole.Commom.MVVM;
using Mconsole.Modules.Models;
using Mconsole.Modules.Models.EQ;
using Mconsole.Modules.Models.FIR;
using Mconsole.Modules.Tool;
using Mconsole.Modules.ViewModels;
using Mconsole.RBAC;
using Prism.Commands;
using Prism.Regions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Mconsole.Modules.ViewModels
{
    /// <summary>
    /// 本界面整体的参数基类 2020-03-25
    /// </summary>
    public class DesignePageBase : RegionViewModelBase
    {
        /// <summary>
        /// 判断是否保留页面，否则重新加载 2020-03-25
        /// </summary>
        /// <param name="navigationContext"></param>
        /// <returns></returns>
        public override bool IsNavigationTarget(NavigationContext navigationContext)
        {
            // Returning true makes Prism reuse the existing view model instance on navigation, so
            // state cached on it survives page switches.
            return true;
        }

        /// <summary>
        /// Designer的ViewModel MessageMgr需要使用 2020-03-26
        /// </summary>
        public DesignerViewModel DesinerVM { get; set; }
        /// <summary>
        /// functionat键的指令用来跳转弹窗界面 2020-03-25
        /// </summary>
        public DelegateCommand<string> FunctionCommand { get; } = null;
        /// <summary>
        /// 跳转弹窗按钮所用函数 2020-03-25
        /// </summary>
        /// <param name="obj"></param>
        public virtual void Function_Click(string obj)
        {

        }

        /// <summary>
        /// 图表显示线条样式根据key控制哪一条线Target和Speaker切换以及物件显示与否 2020-03-31
        /// </summary>

        public DelegateCommand<string> SelectShowLineCommand { get; } = null;
        /// <summary>
        /// target线条的显示 2020-03-31
        /// </summary>

        public DelegateCommand<string> TargetSelectShowLineCommand { get; } = null;
        /// <summary>
        /// The base class does nothing here; each page overrides it to handle its own line keys.
        /// </summary>
        public virtual void LineShow_Click(string obj)
        {

        }
        public virtual void TargetLineShow_Click(string obj)
        {

        }
        public virtual void UpdateData()
        {

        }
        /// <summary>
        /// 导入文件信息 2020-04-07
        /// </summary>
        public DevMess CurMess { get; }
        /// <summary>
        /// 导入文件信息 2020-04-07
        /// </summary>
        public DevRelatedInfo CurDevRel { get; }
        /// <summary>
        /// 整体的幅频图配置 2020-03-30
        /// </summary>

        public FIRBaseModel FIRChart { get; set; } = null;
        /// <summary>
        /// 相频图配置 2020-03-30
        /// </summary>
        public FIRBaseModel BelowFIRChart { get; set; } = null;
        /// <summary>
        /// eq滤波XOVER配置 2020-03-30
        /// </summary>
        public FIR_EQBtnCrlModel EQBtnChart { get; set; } = null;
        /// <summary>
        /// EQ配置模块 2020-03-30
        /// </summary>
        public EQChartControlMoel EQChart { get; set; } = null;
        /// <summary>
        /// 展示线条样式 2020-03-30
        /// </summary>

        public FIRChartLineBrushModel LineBrushs { get; set; } = null;
        /// <summary>
        /// 展示线条样式 2020-03-30
        /// </summary>
        public FIRChartLineShowModel LineShows { get; set; } = null;
        /// <summary>
        /// 展示线条样式 2020-03-30
        /// </summary>
        public FIRChartLineShowModel LineShows_Below { get; set; } = null;
        /// <summary>
        /// 根绝key获取颜色 2020-04-01
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public System.Windows.Media.Brush GetLineColor(string key)
        {
            // LineBrushs must be assigned before this is called; it starts as null.
            return LineBrushs.GetIfContain(key);
        }
        /// <summary>
        /// 为eq在minValue与maxValue之间按对数间隔生成空数据 2020-03-30
        /// </summary>
        /// <param name="minValue"></param>
        /// <param name="maxValue"></param>
        /// <param name="numbers"></param>
        /// <returns></returns>
        public System.Data.DataTable GenerateEmptyForEQ(double minValue, double maxValue, int numbers)
        {
            // The table is built from the log-spaced frequencies, so it gets number + 1 rows.
            double[] nums = this.PartsForLog10(minValue, maxValue, numbers);
           return EQCaculation.FIR_EQ_SingleByte.CreateEmptyDt(nums);
        }
        /// <summary>
        /// 为选择的频率对比图生成数据，以log10为间距进行切割 2020-03-30
        /// </summary>
        /// <param name="minValue"></param>
        /// <param name="maxValue"></param>
        /// <param name="number"></param>
        /// <returns></returns>
        public double[] PartsForLog10(double minValue, double maxValue, int number)
        {
            // The array holds number + 1 entries because both ends are included. With number 0 the
            // division in the loop is 0/0, which gives NaN. A minValue of 0 or a negative ratio
            // also makes the logarithm unusable.
            double[] partedValues = new double[number + 1];
            // Spacing is geometric: each point is minValue times 2 raised to a fixed fraction of
            // log2(max/min), so the ratio between neighbours is constant. Example: 20 to 20480
            // with number 10 gives a ratio of 2, so 20, 40, 80 and up to 20480.
            double log2Divisor = Math.Log(maxValue / minValue) / Math.Log(2.0);

            for (int i = 0; i <= number; i++)
            {
                double powerValue = (1.0 * log2Divisor) / number * i;
                double item = Math.Pow(2, powerValue) * minValue;
                partedValues[i] = item;
            }

            return partedValues;
        }
        /// <summary>
        /// 幅频曲线原始数据的表头 2020-03-27
        /// </summary>
        /// <returns></returns>
        public System.Data.DataTable GetDataStructure()
        {
            // Column names and order are Frequency, Magnitude, Phase. Readers of imported speaker
            // data look columns up by these names.
            System.Data.DataTable newTable = new System.Data.DataTable();
            newTable.Columns.Add(new System.Data.DataColumn("Frequency", typeof(System.Double)));
            newTable.Columns.Add(new System.Data.DataColumn("Magnitude", typeof(System.Double)));
            newTable.Columns.Add(new System.Data.DataColumn("Phase", typeof(System.Double)));
            return newTable;
        }

        /// <summary>
        /// 扬声器数据和空表格处理 2020-03-27
        /// </summary>
        /// <param name="dtTarget"></param>
        /// <param name="dtSpeaker"></param>
        /// <returns></returns>
        public System.Data.DataTable SpeakerPoint(System.Data.DataTable dtTarget, System.Data.DataTable dtSpeaker)
        {
            return null;
        }
        /// <summary>
        /// 生成数据为汇总数据 2020-03-31
        /// </summary>
        /// <param name="dtTarget"></param>
        /// <param name="dtSpeaker"></param>
        /// <returns></returns>
        public static List<FirLineItem> SumData(List<FirLineItem> dtTarget, List<FirLineItem> dtSpeaker, MagnitudeOrPhase magOrPha, bool isOn, double minMagFreq = 20, double maxMagFreq = 22000)
        {
            return null;
        }
        /// <summary>
        /// 生成数据为汇总数据 2020-03-30
        /// </summary>
        /// <param name="dtTarget"></param>
        /// <param name="dtSpeaker"></param>
        /// <returns></returns>
        public static List<FirLineItem> SumData(List<FirLineItem> dtTarget, List<FirLineItem> dtSpeaker, MagnitudeOrPhase magOrPha, double minFreq = 0, double maxFreq = 24000)
        {
            return null;
        }
        /// <summary>
        /// 生成数据为汇总数据 2020-03-30
        /// </summary>
        /// <param name="dtTarget"></param>
        /// <param name="dtSpeaker"></param>
        /// <returns></returns>
        public List<FirLineItem> SumData(List<FirLineItem> dtTarget, List<FirLineItem> dtSpeaker, Mconsole.Modules.Models.FIR.FIR_EQModel Freq, MagnitudeOrPhase magOrPha)
        {
            return null;
        }
        /// <summary>
        /// 镜像响应 2020-04-01
        /// </summary>
        /// <param name="dtTarget"></param>
        /// <returns></returns>
        public static List<FirLineItem> MirrorMagnitude(List<FirLineItem> dtTarget)
        {
            return null;
        }
        /// <summary>
        /// One column of a Frequency/Magnitude/Phase table as a curve.
        /// </summary>
        private static List<FirLineItem> TableLine(System.Data.DataTable dt, string column)
        {
            var line = new List<FirLineItem>();
            foreach (System.Data.DataRow row in dt.Rows)
            {
                line.Add(new FirLineItem { AxleX = Convert.ToSingle(row["Frequency"]), AxleY = Convert.ToSingle(row[column]) });
            }
            return line;
        }
        /// <summary>
        /// The curve's value at freq, by linear interpolation between the two points around it
        /// (the first or last value outside the curve's range); 0 for an empty curve.
        /// </summary>
        private static float ValueAt(List<FirLineItem> line, float freq)
        {
            if (line.Count == 0) return 0;
            if (freq <= line[0].AxleX) return line[0].AxleY;
            for (int i = 1; i < line.Count; i++)
            {
                if (freq <= line[i].AxleX)
                {
                    var a = line[i - 1];
                    var b = line[i];
                    return b.AxleX == a.AxleX ? b.AxleY : a.AxleY + (b.AxleY - a.AxleY) * (freq - a.AxleX) / (b.AxleX - a.AxleX);
                }
            }
            return line[line.Count - 1].AxleY;
        }




    }
}
