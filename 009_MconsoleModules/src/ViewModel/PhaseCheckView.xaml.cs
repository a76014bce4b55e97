/*
 * Supplies curve data for a chart page of speaker equalizer responses. UpdateData runs the base
 * refresh and then calls ChartLineShow. It then reads the FIR_EQ list, and a Target_FIR_EQ list
 * when one exists, from the first device in Run.Devs. GetDataPoint pairs X and Y arrays into
 * FirLineItem points. FIR_EQ_Algorithm builds a Y array by adding each band's parametric EQ
 * response to a base curve taken from the first list element.
 */
using Mconsole.Commom.Helpers;
using Mconsole.Modules.ViewModel;
using Mconsole.Modules.Models.FIR;
using System.Collections.Generic;
using System;
using System.Windows;
using System.Windows.Controls;

namespace Mconsole.Modules.ViewModel
{

    /// <summary>
    /// Overrides UpdateData, LineShow_Click and TargetLineShow_Click from DesignePageBase.
    /// </summary>
    public class PhaseCheckViewModel : ViewModels.DesignePageBase
    {

        /// <summary>
        /// Only the ElementName value FIR_EQ makes FRI_EQ_ListCreateData read device lists; a null
        /// FreqModel there throws a NullReferenceException.
        /// </summary>
        public FIR_EQModel FreqModel { get; set; }

        public Prism.Commands.DelegateCommand BypassCommand { get; } //Bypass btn command

        private void Bypass_Click()
        {
        }

        #region
        /// <summary>
        /// 线条显示键响应
        /// </summary>
        /// <param name="key"></param>
        public override void LineShow_Click(string key)
        {
        }

        #endregion

        #region
        /// <summary>
        /// 线条显示键响应
        /// </summary>
        /// <param name="key"></param>
        public override void TargetLineShow_Click(string key)
        {
        }

        #endregion

        #region 数据刷新
        /// <summary>
        /// The base refresh runs first, then the chart step, then the EQ list is read from the
        /// first device.
        /// </summary>
        public override void UpdateData()
        {
            base.UpdateData();

            //重绘图表
            ChartLineShow();

            //speaker 均衡器-列表创建
            FRI_EQ_ListCreateData();
        }
        /// <summary>
        /// 显示状态
        /// </summary>
        public void ChartLineShow()
        {
        }
        #endregion

        #region
        /// <summary>
        /// speaker均衡器-列表创建
        /// </summary>
        private void FRI_EQ_ListCreateData()
        {
            //speaker均衡器
            if (FreqModel.ElementName == "FIR_EQ")
            {
                //speaker fir list
                var fir_list = Run.Devs[0].DataElements["FIR_EQ"].FIR_EQList;

                //speaker 目标均衡 fir list
                if (Run.Devs[0].DataElements.ContainsKey("Target_FIR_EQ"))
                {
                    var target_FIR_EQ_list = Run.Devs[0].DataElements["Target_FIR_EQ"].FIR_EQList;
                }
            }
        }

        /// <summary>
        /// 图表曲线创建
        /// </summary>
        /// <param name="key"></param>
        /// <param name="points">结果集</param>
        /// <param name="chartType"></param>
        public void UpDataChartFirDataPoints(string key, List<FirLineItem> points, Enum_FIR_ChartType chartType)
        {
        }

        /// <summary>
        /// 获取图表曲线的二维数据
        /// </summary>
        /// <param name="axisXs"></param>
        /// <param name="axisYs"></param>
        /// <returns>二维数据集</returns>
        public List<FirLineItem> GetDataPoint(double[] axisXs, float[] axisYs)
        {
            // Example: axisXs {20, 40} and axisYs {-3, 1} give the points (20, -3) and (40, 1).
            var result = new List<FirLineItem>();
            // The count comes from axisXs alone, so axisYs must be at least as long, or indexing
            // throws.
            for (int i = 0; i < axisXs.Length; i++)
            {
                result.Add(new FirLineItem(axisXs[i], axisYs[i]));
            }

            return result;
        }

        /// <summary>
        /// 均衡数据计算
        /// </summary>
        /// <param name="eqlist">均衡器列表</param>
        /// <param name="datalenght">数据长度</param>
        /// <returns></returns>
        private float[] FIR_EQ_Algorithm(System.Collections.ObjectModel.ObservableCollection<FIR_EQModel> eqlist, int datalenght)
        {
            // Points at or past eqlist[0].YValues.Length keep the default 0. For example,
            // datalenght 5 with 3 base values gives the three summed values followed by 0, 0.
            var result = new float[datalenght];
            for (int i = 0; i < result.Length; i++)
            {
                // eqlist must hold at least one element, because eqlist[0] is read for every
                // point.
                if (i < eqlist[0].YValues.Length)
                {
                    result[i] = eqlist[0].YValues[i];
                    // Index 0 is the base curve, so bands start at 1. With a single element the
                    // result just copies the base values.
                    for (int j = 1; j < eqlist.Count; j++)
                    {
                        var liTime = new List<double>();
                        var liNo = new List<double>();

                        // The same fixed arguments, 20000 and 48000, are passed for every band and
                        // every point.
                        liTime = Fi.GenTimeArray(20000, 48000);
                        liNo = new List<double>() { eqlist[j].XValue };
                        // Each band is passed on its own, as one-element lists of its XValue, its
                        // YValue and its QValue divided by 10. For example, a QValue of 70 becomes
                        // 7.
                        var lidBvalues = Fi.GenParametricEQ(liTime, liNo, new List<double>() { eqlist[j].YValue }, new List<double>() { eqlist[j].QValue / 10 });

                        // The band's response at point i is added to the same point of the curve.
                        result[i] += Convert.ToSingle(lidBvalues[i]);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// speaker均衡器参数修改--刷新图表数据
        /// </summary>
        public void RefreshSperkerLineData()
        {
        }
        
        /// <summary>
        /// 目标扬声器参数修改--刷新图表数据
        /// </summary>
        public void TargetParamChange()
        {
        }

        #endregion
    }

}
