/*
 * Shows a check page that redraws six data lines (mix magnitude and phase, magnitude and phase
 * change, HL and resonance) from arrays held by the page base into lineChartList. ChartLineShow
 * derives each line's visibility from lineShowDic. One band model, FreqModel, can be bypassed,
 * which writes its flag into curMess. Line clicks do nothing on this page.
 */
using Mconsole.Commom;
using Mconsole.Commom.Model;
using Mconsole.Commom.Services;
using Mconsole.Controls.Models;
using Mconsole.Modules.Models.FIR;
using DevOperate;
using Newtonsoft.Json;
using Prism.Commands;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using static Mconsole.Commom.TypeBase;
using Mconsole.Modules.Models.Speaker;
using Mconsole.Modules.Tools;
using AppHelper.Algorithm;
using static AppHelper.Algorithm.EQAlgorithm;

namespace Mconsole.Modules.ViewModels
{
    public class MagCheckViewModel : DesignePageBase
    {
        public DelegateCommand BypassCommand { get; }
        public FIR_EQModel FreqModel { get; set; }
        private void Bypass_Click()
        {
            // The new flag is stored under the model's own key, with no "Bypass" suffix.
            FreqModel.Bypass = FreqModel.Bypass == 0 ? 1 : 0;
            curMess[FreqModel.Key] = FreqModel.Bypass;
        }

        public override void LineShow_Click(string key)
        {

        }

        public override void TargetLineShow_Click(string key)
        {
            // The state is read before "targetResponse" is collapsed, so the clicked entry toggles
            // and every other target entry ends up hidden. "mulitTone" also hides TargetResponse
            // lines in the first list.
            bool flag = LineShowSetDic[key].Visibility == Visibility.Visible;
            LineShowSetDic["targetResponse"].Visibility = Visibility.Collapsed;
            TargetLineVisibility = Visibility.Collapsed;
            LineShowSetDic[key].Visibility = flag == true ? Visibility.Collapsed : Visibility.Visible;
            TargetLineVisibilityShow = !flag == true ? Visibility.Visible : Visibility.Collapsed;
            if (key=="mulitTone")
            {
                foreach (FIRChartModel fir in lineChartList[0])
                {
                    if(fir.Key.StartsWith("TargetResponse"))
                    {
                        fir.LineShow = false;
                    }
                }
            }
        }

        public override void UpdateData()
        {
            // Only visibility is refreshed here; no line data is rebuilt.
            ChartLineShow();
        }
        public void ChartLineShow()
        {
            foreach (List<FIRChartModel> FIRmodelLlist in lineChartList)
            {
                // "Change" is removed to find the visibility key, so "XMagChange" reads
                // lineShowDic["XMag"]. HL and Resonance lines use their own key.
                FIRmodelLlist.Where(p => p.Key.EndsWith("MagChange")).ToList().ForEach(p => p.LineShow = lineShowDic[p.Key.Replace("Change", "")]);
                FIRmodelLlist.Where(p => p.Key.EndsWith("HL") || p.Key.Contains("Resonance")).ToList().ForEach(p => p.LineShow = lineShowDic[p.Key]);
                FIRmodelLlist.Where(p => p.Key.EndsWith("PhaseChange")).ToList().ForEach(p => p.LineShow = lineShowDic[p.Key.Replace("Change", "")]);
            }
        }
        private void FRI_EQ_ListCreateData()
        {

        }
        private void ChartInit()
        {
            // Moves every point of the first chart list 0.1 to the right.
            foreach (FIRChartModel FIRmodel in lineChartList[0])
            {
                foreach (var p in FIRmodel.DataPoints)
                {
                    p.X += 0.1f;
                }
            }
        }
        public void UpDataChartFirDataPoints(string key, List<FirLineItem> points, Enum_FIR_ChartType chartType)
        {
            foreach (List<FIRChartModel> FIRmodelLlist in lineChartList)
            {
                // Replaces the points of the first exact key match in each list. An unknown key
                // changes nothing.
                var lineitem = FIRmodelLlist.Where(p => p.Key.Equals(key));
                if (lineitem.Count() != 0)
                {
                    lineitem.FirstOrDefault().DataPoints.Clear();
                    foreach (FirLineItem point in points)
                        lineitem.FirstOrDefault().DataPoints.Add(point);
                }
            }
        }
        public List<FirLineItem> GetDataPoint(double[] axisXs, float[] axisYs)
        {
            List<FirLineItem> DataPoints = new List<FirLineItem>(); 
            if (axisYs != null && axisYs.Length > 1)
            {
                // Y is read one index ahead, so axisYs needs ChartPointNum + 1 entries. Null or
                // fewer than two values give an empty list.
                for (int i = 0; i < ChartPointNum; i++)
                {
                    DataPoints.Add(new FirLineItem((float)axisXs[i], axisYs[i + 1]));
                }
            }
            return DataPoints;
        }
        private float[] FIR_EQ_Algorithm(ObservableCollection<FIR_EQModel> eqlist, int datalenght)
        {
            tEqParam[] peq = new tEqParam[6];

            tHlpfParam[] hl = new tHlpfParam[2];

            hl[0] = new tHlpfParam();
            hl[1] = new tHlpfParam();

            hl[0].bypass = 1;
            hl[1].bypass = 0;

            hl[0].bandType = 1;
            hl[1].bandType = 0;

            tHlparam[] tHp = new tHlparam[6]{
            eqlist[0].CurValueDic,
            eqlist[1].CurValueDic,
            eqlist[2].CurValueDic,
            eqlist[3].CurValueDic,
            eqlist[4].CurValueDic,
            eqlist[5].CurValueDic };
            for (int i = 0; i < 6; i++)
            {
                    // The band value is used as f0 directly, with no conversion, and the slope is
                    // scaled by 10. eqlist needs at least six items.
                    peq[i].f0 = tHp[i].Freq;

                peq[i].bypass = tHp[i].Bypass;

                peq[i].bandType = (uint)eqlist[i].Type;

                peq[i].slope = tHp[i].Q_Slope * 10;
            }

            Algorithm algorithm = new Algorithm(datalenght);

            return algorithm.fir_eq_hlplpf_gen_coef(hl, peq, false);
        }

        public void RefreshSperkerLineData()
        {
            // Each of the six lines is rebuilt from its source array. A null array leaves that
            // line empty.
            UpDataChartFirDataPoints(ePointMixMagKey, GetDataPoint(this.XAxisDataPoints, MixMagDataPoints), Enum_FIR_ChartType.dataPoints);
            UpDataChartFirDataPoints(ePointMixPhaseKey, GetDataPoint(this.XAxisDataPoints, MixPhaseDataPoints), Enum_FIR_ChartType.dataPoints);
            UpDataChartFirDataPoints(ePointMagChangeKey, GetDataPoint(this.XAxisDataPoints, MagChangeDataPoints), Enum_FIR_ChartType.dataPoints);
            UpDataChartFirDataPoints(ePointPhaseChangeKey, GetDataPoint(this.XAxisDataPoints, PhaseChangeDataPoints), Enum_FIR_ChartType.dataPoints);
            UpDataChartFirDataPoints(ePointHLKey, GetDataPoint(this.XAxisDataPoints, HLDataPoints), Enum_FIR_ChartType.dataPoints);
            UpDataChartFirDataPoints(ePointResonanceKey, GetDataPoint(this.XAxisDataPoints, ResonanceDataPoints), Enum_FIR_ChartType.dataPoints);
            // Cleared after every redraw.
            HasPerfect = false;
        }

        public void TargetParamChange()
        {
            // A target parameter change redraws all six lines.
            RefreshSperkerLineData();
        }
    }
}
