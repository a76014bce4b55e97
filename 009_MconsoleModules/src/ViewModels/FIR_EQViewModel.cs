/*
 * Keeps a set of EQ band models in sync with the parameter map curMess and draws their curves,
 * plus speaker response lines, into the string-keyed chart lines of lineChartList. ImportMethod
 * fills FIR_EQList (and FIR_EQList_Phase for a speaker group) from curMess and pushes each band's
 * four coefficient lists into the chart. Commands and clicks edit curMess, recompute AllBypass and
 * redraw. SaveMethod sends the map to the device and its group members over NetComClient.
 * ChartPointNum bounds how many points GetDataPoint reads, so every axis array must be at least
 * that long.
 */
using Mconsole.Commom;
using Mconsole.Commom.Model;
using Mconsole.Commom.Services;
using Mconsole.Commom.Utilities;
using Mconsole.Controls.Models;
using Mconsole.Modules.Models.FIR;
using Mconsole.Modules.Tools;
using DevOperate;
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using AppHelper.Algorithm;
using Mconsole.Modules.Models.Speaker;
using static Mconsole.Commom.TypeBase;
using static AppHelper.Algorithm.EQAlgorithm;
using System.Threading;

namespace Mconsole.Modules.ViewModels
{
    public class FIR_EQViewModel : DesignePageBase
    {
        /// <summary>
        /// These three backing fields are assigned only in FRI_EQ_ListCreateData, so the public
        /// command properties return null until that method has run.
        /// </summary>
        private DelegateCommand<FIR_EQModel> bypassCommand;
        private DelegateCommand eqTypeSelectCommand;
        private DelegateCommand<FIR_EQModel> fcTypeSelectCommand;

        public ObservableCollection<FIR_EQModel> FIR_EQList { get; set; }
        /// <summary>
        /// Filled by ImportMethod only when speakerGroupCount is not zero, and drawn into lines
        /// keyed with mulitToneSpeaker.midStr instead of speaker.midStr.
        /// </summary>
        public ObservableCollection<FIR_EQModel> FIR_EQList_Phase { get; set; }
        public DelegateCommand<FIR_EQModel> BypassCommand => bypassCommand;
        public DelegateCommand EQTypeSelectCommand => eqTypeSelectCommand;
        public DelegateCommand<FIR_EQModel> FcTypeSelectCommand => fcTypeSelectCommand;
        /// <summary>
        /// True when no band in FIR_EQList has Bypass 0 (see IsBtnAllSetting). LineShow_Click shows
        /// every band line while it is true.
        /// </summary>
        public bool AllBypass { get; set; } = true;
        public int PageIndex { get; set; } = 0;
        /// <summary>
        /// True shows the magnitude lines and false shows the phase lines; ChartLineShow reads it
        /// and MagAndPhaseSwitch flips it.
        /// </summary>
        public bool MagOrPhase { get; set; } = true;
        /// <summary>
        /// Either 200 or 500 through Function_Click and UpdateData. Both GetDataPoint overloads
        /// loop exactly this many times.
        /// </summary>
        public uint ChartPointNum { get; set; } = 200;

        /// <summary>
        /// Stores the count first, because both redraws read ChartPointNum.
        /// </summary>
        private void ChartPointChange(uint chartPointNum)
        {
            ChartPointNum = chartPointNum;
            UpDateEQChart("");
            UpDataSpeakerLines(PageIndex, true);
        }
        private void Bypass_Click(FIR_EQModel obj)
        {
            // Flips the band's Bypass entry between 0 and 1, then recomputes
            // AllBypass and redraws the chart so both match the new state.
            curMess[obj.Key + "Bypass"] = curMess[obj.Key + "Bypass"] == 0 ? 1 : 0;
            IsBtnAllSetting();
            UpDateEQChart("");
        }
        private void  EQTypeChangge()
        {
            // Type 0 saves each visible band's Freq and Q_Slope into the Ab fields. Any other type
            // restores every band from the Ab fields, including collapsed ones. Either way curMess
            // is updated under the band key and the key plus midStr.
            if (curMess["eqType"] == 0)
            {
                foreach (FIR_EQModel eq in FIR_EQList)
                {
                    if (eq.FcVisi == Visibility.Collapsed)
                        continue;
                    eq.FreqAb = eq.Freq;
                    eq.Q_slopeAb = eq.Q_Slope;
                    curMess[eq.Key] = eq.FreqAb;
                    curMess[eq.Key + speaker.midStr] = eq.Q_slopeAb;
                }

                for (int i = 0; i < FIR_EQList.Count; i++)
                {
                    // Recomputes the label range for the band, passing its 1-based position. The
                    // notices below use names built from the band key plus min, max and mid, so
                    // anything bound to those names rereads the new range.
                    SetLableRrange(FIR_EQList[i], i + 1);

                    OnPropertyChanged(FIR_EQList[i].Key + "min");
                    OnPropertyChanged(FIR_EQList[i].Key + "max");
                    OnPropertyChanged(FIR_EQList[i].Key + "mid");
                    OnPropertyChanged(FIR_EQList[i].Key + speaker.midStr + "min");
                    OnPropertyChanged(FIR_EQList[i].Key + speaker.midStr + "max");
                    OnPropertyChanged(FIR_EQList[i].Key + speaker.midStr + "mid");
                }
            }
            else
            {
                foreach (FIR_EQModel eq in FIR_EQList)
                {
                    eq.Freq = eq.FreqAb;
                    eq.Q_Slope = eq.Q_slopeAb;
                    curMess[eq.Key] = eq.Freq;
                    curMess[eq.Key + speaker.midStr] = eq.Q_Slope;
                }

                for (int i = 0; i < FIR_EQList.Count; i++)
                {
                    SetLableRrange(FIR_EQList[i], i + 1);

                    OnPropertyChanged(FIR_EQList[i].Key + "min");
                    OnPropertyChanged(FIR_EQList[i].Key + "max");
                    OnPropertyChanged(FIR_EQList[i].Key + "mid");
                    OnPropertyChanged(FIR_EQList[i].Key + speaker.midStr + "min");
                    OnPropertyChanged(FIR_EQList[i].Key + speaker.midStr + "max");
                    OnPropertyChanged(FIR_EQList[i].Key + speaker.midStr + "mid");
                }
            }

        }
        private void Eq_FcChanggeAction(FIR_EQModel model)
        {
            // Clamps the corner frequency to 20..20000 before storing it. For example, 25000
            // becomes 20000 and 5 becomes 20.
            if(model.FreqAb < 20)
            {
                model.FreqAb = 20;
            }

            if(model.FreqAb > 20000)
            {
                model.FreqAb = 20000;
            }
            curMess[model.Key] = model.FreqAb;
            UpDateEQChart("");
        }
        private void IsBtnAllSetting()
        {
            // An empty list also yields true, since no band then has Bypass 0.
            if (FIR_EQList.Where(p => p.Bypass == 0).Count() == 0)
                AllBypass = true;
            else
                AllBypass = false;
        }

        public override void LineShow_Click(string key)
        {

            // For key "bypassAll" every band uses AllBypass, which gives all or nothing. For any
            // other key each band uses its own Bypass == 1. Because AllBypass is ORed in, nothing
            // is hidden while it is true.
            foreach (FIR_EQModel eq in FIR_EQList)
            {
                bool flag = key == "bypassAll" ? AllBypass : eq.Bypass == 1;
                foreach (FIRChartModel firChart in eq.FIRChartList)
                {
                    firChart.LineShow = AllBypass || flag;
                }
            }
        }

        public override void TargetLineShow_Click(string key)
        {
            // The state is read before "targetResponse" is collapsed, so clicking a visible entry
            // hides it and clicking a hidden one shows it, while every other target entry ends up
            // collapsed.
            bool flag = LineShowSetDic[key].Visibility == Visibility.Visible;
            LineShowSetDic["targetResponse"].Visibility = Visibility.Collapsed;
            TargetLineVisibility = Visibility.Collapsed;
            LineShowSetDic[key].Visibility = flag==true?Visibility.Collapsed:Visibility.Visible;
            TargetLineVisibilityShow = (!flag) == true ? Visibility.Visible : Visibility.Collapsed;
            if (key == "mulitTone")
            {
                // For "mulitTone" it also hides every TargetResponse line in the first chart list.
                foreach (FIRChartModel fir in lineChartList[0])
                {
                    if (fir.Key.StartsWith("TargetResponse"))
                    {
                        fir.LineShow = false;
                    }
                }
            }
        }

        public override void Function_Click(string key)
        {
            // Only "graphSetting" is handled and other keys are ignored. It toggles 200 and 500
            // and then redraws through ChartPointChange.
            switch (key)
            {
                case "graphSetting":
                    if (ChartPointNum == 200)
                        ChartPointNum = 500;
                    else
                        ChartPointNum = 200;
                    ChartPointChange(ChartPointNum);
                    break;
            }
        }
        private void MagAndPhaseSwitch()
        {
            MagOrPhase = !MagOrPhase;
            ChartLineShow();
        }
        public override void UpdateData()
        {
            // Any label other than "High FFT points" selects 200 points. ChartPointChange runs
            // only on a real change, and the two redraws below run every time.
            uint newchartPointNum = text.graphSetting.Equals("High FFT points") ? (uint)500 : (uint)200;
            if (newchartPointNum != ChartPointNum)
            {
                ChartPointChange(newchartPointNum);
            }
            UpDateEQChart("");
            UpDataSpeakerLines(PageIndex, true);
        }
        public  void ChartLineShow()
        {
            // Order matters: later filters overwrite earlier ones for a key matching both. A key
            // holding both "Phase" and "Response" is hidden first and then reset from lineShowDic.
            // Visibility keys drop "Mag": "X"+midStr+"Mag" reads lineShowDic["X"+midStr].
            if (MagOrPhase)
            {
                foreach (List<FIRChartModel> FIRmodelLlist in lineChartList)
                {
                    FIRmodelLlist.Where(p => p.Key.Contains("Phase")).ToList().ForEach(p => p.LineShow = false);
                    FIRmodelLlist.Where(p => p.Key.EndsWith(speaker.midStr + "Mag")).ToList().ForEach(p => p.LineShow = lineShowDic[p.Key.Replace("Mag", "")]);
                    FIRmodelLlist.Where(p => p.Key.Contains("Response")).ToList().ForEach(p => p.LineShow = lineShowDic[p.Key]);
                    FIRmodelLlist.Where(p => p.Key.EndsWith("MagHL")).ToList().ForEach(p => p.LineShow = lineShowDic[p.Key.Replace("Mag", "")]);
                }
                foreach (FIRChartModel FIRmodel in lineChartList[1])  //就是Phase 
                {
                    FIRmodel.LineShow = false;
                }
            }
            else
            {
                // Hides every key containing Mag or HL, then shows midStr+"Phase" lines from
                // lineShowDic with "Phase" removed, and shows Response lines by their own key.
                foreach (List<FIRChartModel> FIRmodelLlist in lineChartList)
                {
                    FIRmodelLlist.Where(p => p.Key.Contains("Mag") || p.Key.Contains("HL")).ToList().ForEach(p => p.LineShow = false);
                }

                foreach (List<FIRChartModel> FIRmodelLlist in lineChartList)
                {
                    FIRmodelLlist.Where(p => p.Key.EndsWith(speaker.midStr + "Phase")).ToList().ForEach(p => p.LineShow = lineShowDic[p.Key.Replace("Phase", "")]);
                    FIRmodelLlist.Where(p => p.Key.Contains("Response")).ToList().ForEach(p => p.LineShow = lineShowDic[p.Key]);
                }
            }
        }
        private void ImportMethod(DevMess curMess)
        {
            // Rebuilds the band items before filling them, because SetFir_EQList and the
            // coefficient pushes below iterate the lists.
            FIR_EQ_List_ItemSourceCreate();

            if (speakerGroupCount == 0)
            {
                SetFir_EQList(curMess, false);
            }
            else
            {
                SetFir_EQList(curMess, true);
            }

            foreach (FIR_EQModel model in FIR_EQList)  //设置EQ图形 
            {
                // CurCoefList must hold at least four lists. Index 0 and 1 are the special-type
                // and EQ magnitude curves, and 2 and 3 feed the matching "Phase" lines.
                UpDataChartFirDataPoints(model.Key + specialTypeStr + speaker.midStr, model.CurCoefList[0], Enum_FIR_ChartType.specialType);
                UpDataChartFirDataPoints(model.Key + EQTypeStr + speaker.midStr, model.CurCoefList[1], Enum_FIR_ChartType.EQ);
                UpDataChartFirDataPoints(model.Key + specialTypeStr + speaker.midStr + "Phase", model.CurCoefList[2], Enum_FIR_ChartType.specialType);
                UpDataChartFirDataPoints(model.Key + EQTypeStr + speaker.midStr + "Phase", model.CurCoefList[3], Enum_FIR_ChartType.EQ);
            }

            UpDateEQChart("");
            UpDataSpeakerLines(PageIndex, true);

            if (speakerGroupCount!=0)
            {
                foreach (FIR_EQModel model in FIR_EQList_Phase)  //设置EQ图形 
                {
                    UpDataChartFirDataPoints(model.Key + specialTypeStr + mulitToneSpeaker.midStr, model.CurCoefList[0], Enum_FIR_ChartType.specialType);
                    UpDataChartFirDataPoints(model.Key + EQTypeStr + mulitToneSpeaker.midStr, model.CurCoefList[1], Enum_FIR_ChartType.EQ);
                    UpDataChartFirDataPoints(model.Key + specialTypeStr + mulitToneSpeaker.midStr + "Phase", model.CurCoefList[2], Enum_FIR_ChartType.specialType);
                    UpDataChartFirDataPoints(model.Key + EQTypeStr + mulitToneSpeaker.midStr + "Phase", model.CurCoefList[3], Enum_FIR_ChartType.EQ);
                }
            } 

            // For each curMess key listed in ModelKeys, a key+"min" notice is raised. Any key
            // containing "FC" also raises min, max and mid for every band key. These notices are
            // repeated once per chart line of each band.
            foreach (var kv in curMess)
            {
                foreach (FIR_EQModel model in FIR_EQList)
                {
                    foreach (var firmodel in model.FIRChartList)
                    {
                        if (curMess.ModelKeys.Contains(kv.Key))
                            OnPropertyChanged(kv.Key + "min");
                        if (kv.Key.Contains("FC"))
                        {
                            OnPropertyChanged(model.Key + "min");
                            OnPropertyChanged(model.Key + "max");
                            OnPropertyChanged(model.Key + "mid" );
                        }
                    }

                }
            }
            // Applies Mag/Phase visibility last, after all line data is in place.
            ChartLineShow();
        }
        private void SetFir_EQList(DevMess curMess, bool IsPhase)
        {
            curMess_String = curMess.ToString();
            // Reads the band states without changing them. Bypass 0 clears AllBypass. Otherwise
            // the scan over bands 1..eqNum sets AllBypass on the first band with a nonzero Bypass
            // entry; if none is found, AllBypass keeps its previous value.
            eqGroupChannel = curMess["eqType"];
            if (curMess["bypass"] == 0)
            {
                AllBypass = false;
            }
            else
            {
                for (int i = 1; i <= curMess["eqNum"] ; i++)
                {
                    // A band key is EQTypeStr + speaker.midStr + its 1-based number. For band 3
                    // the bypass entry is EQTypeStr+midStr+"3Bypass".
                    string key = EQTypeStr + speaker.midStr;
                    key += i;
                    if (curMess[key + "Bypass"] != 0)
                    {
                        AllBypass = true;
                        break;
                    }
                }
            }
            if (!IsPhase)
                ModelSetEQValue(curMess, FIR_EQList, false);
            else
                ModelSetEQValue(curMess, FIR_EQList_Phase, true);
            // Axis limits are applied to FIR_EQList lines even when only FIR_EQList_Phase was
            // filled.
            foreach (FIR_EQModel item in FIR_EQList)
            {
                for (int i = 0; i < item.FIRChartList.Count; i++)
                {
                    item.FIRChartList[i].Min = this.XAxisMin;
                    item.FIRChartList[i].Max = this.XAxisMax;
                }
            }
            // This copy is the baseline SaveMethod compares against before deciding whether to
            // send.
            oldMess = new DevMess(curMess);
        }
        private void ModelSetEQValue(DevMess curMess, ObservableCollection<FIR_EQModel> EQList, bool IsPhase)
        {
            foreach (FIR_EQModel model in EQList)
            {
                // Each band reads its own values from curMess. It receives this view model and the
                // phase flag so it can build its coefficient lists.
                model.GeneratedData(curMess, this, IsPhase);
            }
        }
        private void GreateEQbtnData()
        {
            // Takes the axis maxima from the per-device range table, keyed by the speaker's device
            // name.
            var xymax = focusXymaprangelookup[speaker.deviceName];
            XAxisMax = xymax.AxisX.Max;
            this.YAxisMax = xymax.AxisY.Max;
            curMess = new DevMess("peqParamEs") {
                {"bypass",0 },
                {"eqType",0 },
                {"eqNum",6 }
            };

            // ModelKeys lists the keys that ImportMethod raises "min" notices for. It is rebuilt
            // from scratch so that it matches this default map.
            curMess.ModelKeys.Clear();
            curMess.ModelKeys.Add("bypass");
            curMess.ModelKeys.Add("eqType");

            int eqnum = (int)curMess["eqNum"];
            for (int i = 0; i < eqnum; i++)
            {
                string key = EQTypeStr + speaker.midStr;
                // Each of the 6 bands gets Bypass 0, FC 0, base value 1, and 0.7071067812 (about
                // 1/√2) under the midStr key.
                curMess[(key + (i + 1)) + "Bypass"] = 0;
                curMess[(key + (i + 1)) + "FC"] = 0;
                curMess[(key + (i + 1))] = 1;
                curMess[(key + (i + 1)) + speaker.midStr] = 0.7071067812;
                curMess.ModelKeys.Add((key + (i + 1)));
                curMess.ModelKeys.Add((key + (i + 1)) + "FC");
                curMess.ModelKeys.Add((key + (i + 1)) + speaker.midStr);
            }
            curMess.ModelKeys.Add(EQTypeStr + speaker.midStr);

            curMess.ModelKeys.Add(specialTypeStr + speaker.midStr);
            curMess.ModelKeys.Add(specialTypeStr + speaker.midStr + speaker.midStr);

            // Adds 200 log-spaced X values 10^(index/50 + 1). Index 0 gives 10, 50 gives 100, 150
            // gives 10000, and 199 gives about 95500.
            200.RepeatExcute(index =>
            {
                this.XAxisDataPoints.Add(Math.Pow(10, index / 50.0 + 1));
            });
            speaker.setCopyDataToAnotherDevInfo(curMess, text);
        }

        private void UpDateEQChart(string name)
        {
            // Copies whatever CurCoefList currently holds into the chart and computes nothing, so
            // band models must be regenerated first for new values to appear.
            foreach (FIR_EQModel model in FIR_EQList)
            {
                UpDataChartFirDataPoints(model.Key + specialTypeStr + speaker.midStr, model.CurCoefList[0], Enum_FIR_ChartType.specialType);
                UpDataChartFirDataPoints(model.Key + EQTypeStr + speaker.midStr, model.CurCoefList[1], Enum_FIR_ChartType.EQ);
                UpDataChartFirDataPoints(model.Key + specialTypeStr + speaker.midStr + "Phase", model.CurCoefList[2], Enum_FIR_ChartType.specialType);
                UpDataChartFirDataPoints(model.Key + EQTypeStr + speaker.midStr + "Phase", model.CurCoefList[3], Enum_FIR_ChartType.EQ);
            }
        }
        private void SaveMethod()
        {
            // bypass and eqType are left out of the comparison, so toggling only those does not
            // count as a change.
            DevMess hachMess = new DevMess(curMess);
            hachMess.Remove("bypass");
            hachMess.Remove("eqType");
            // If nothing changed since the last baseline, it only redraws, sets the tip and
            // returns without sending anything.
            if (oldMess != null && oldMess.IsEqual(hachMess))
            {
                UpDateEQChart("");
                Tip = "确定要保存参数？";
                return;
            }
            oldMess = new DevMess(hachMess);
            MessGroup messGroup = new MessGroup();
            // With a nonempty groupID, one message goes to this speaker and one adapted copy goes
            // to each other group device. Copies that come back empty are dropped.
            if (speaker.firstChannel.ContainsKey("groupID") && !string.IsNullOrEmpty(speaker.firstChannel["groupID"]))
            {
                messGroup.Add(new DevMess(curMess));
                foreach (var dev in speaker.GroupDevLists)
                {
                    if (dev == speaker)
                        continue;
                    DevMess mess = new DevMess(curMess);
                    dev.setCopyDataToAnotherDevInfo(mess, text);
                    if (mess.Count != 0)
                        messGroup.Add(mess);
                }
                hachMess.HashKey = hachMess.ToHash(speaker.devRegisterInfo.deviceId) + "";
            }
            else
            {
                messGroup.Add(new DevMess(curMess));
            }
            if (speakerGroupCount != 0)
            {
                // For a speaker group, each multi-tone device gets one message per channel except
                // its first channel, with channelID taken from the channel's "id" entry.
                foreach (var dev in mulitToneSpeaker.GroupDevLists)
                {
                    DevMess mess = new DevMess(curMess);
                    dev.setCopyDataToAnotherDevInfo(mess, text);
                    foreach (var channel in dev.channelDic.Values)
                    {
                        if (channel == dev.firstChannel)
                            continue;
                        mess.channelID = Convert.ToByte(channel["id"]);
                        messGroup.Add(new DevMess(mess));
                    }
                }
            }

            AppProperty.NetComClient.SendMessages(messGroup);

            // Runs on the UI dispatcher. DoEvents lets the "sending" tip render before Sleep holds
            // the thread for two seconds, after which the "saved" tip is shown.
            Application.Current.Dispatcher.Invoke(() => {
                Tip = "正在发送指令";
                System.Windows.Forms.Application.DoEvents();
                System.Threading.Thread.Sleep(2000);
                Tip = "参数已保存";
            });

        }
        private void ResetMethod()
        {
            AllBypass = true;

            // Writes the same six-band defaults as GreateEQbtnData plus the special-type entries
            // 0, 1 and 0.2. It then saves, which sends them unless they match the last baseline.
            curMess["eqType"] = 0;
            curMess["eqNum"] = 6;
            curMess["bypass"] = 0;
            for (int i = 0; i < 6; i++)
            {
                string key = EQTypeStr + speaker.midStr;
                curMess[(key + (i + 1)).ToString()] = 1;
                curMess[key + (i + 1) + speaker.midStr] = 0.70710678118654;
                curMess[key + (i + 1) + "FC"] = 0;
                curMess[(key + (i + 1)) + "Bypass"] = 0;
            }

            curMess[specialTypeStr] =  0;
            curMess[specialTypeStr + speaker.midStr] = 1;
            
            curMess[specialTypeStr + speaker.midStr+ speaker.midStr] = 0.2;

            SaveMethod();
        }


        private void FRI_EQ_ListCreateData()
        {
            // Creates empty collections and binds the three commands to their handlers. These
            // commands must exist before the view invokes them.
            FIR_EQList = new ObservableCollection<FIR_EQModel>();
            FIR_EQList_Phase = new ObservableCollection<FIR_EQModel>();
            
            eqTypeSelectCommand = new DelegateCommand(EQTypeChangge);
            bypassCommand = new DelegateCommand<FIR_EQModel>(Bypass_Click);
            fcTypeSelectCommand = new DelegateCommand<FIR_EQModel>(Eq_FcChanggeAction);
        }
        private ObservableCollection<ComboxItem> GetHLtypelist()
        {
            // Key 0 carries the label "48" and key 3 carries "12", so keys and labels run in
            // opposite orders.
            return new ObservableCollection<ComboxItem>(){
                new ComboxItem() { key = 0 ,value="48"},
                new ComboxItem() { key = 1 ,value="36"},
                new ComboxItem() { key = 2 ,value="24"},
                new ComboxItem() { key = 3 ,value="12"}
            };
        }
        private ObservableCollection<ComboxItem> GetEQtypelist()
        {
            return new ObservableCollection<ComboxItem>(){
                new ComboxItem() { key = 0 ,value=""},
                new ComboxItem() { key = 1 ,value="Hi-shelf"},
                new ComboxItem() { key = 2 ,value="Lo-shelf"}
            };
        }
        public void UpDataChartFirDataPoints(string key,List<FirLineItem> points, Enum_FIR_ChartType chartType)
        {
            // Checks every list in lineChartList and replaces the points of the first line whose
            // key matches exactly. An unknown key changes nothing, and a key present in several
            // lists is updated in each of them.
            foreach(List<FIRChartModel> FIRmodelLlist in lineChartList)
            {
                var lineitem = FIRmodelLlist.Where(p => p.Key.Equals(key));
                if (lineitem.Count() != 0)
                {
                    lineitem.FirstOrDefault().DataPoints.Clear();
                    foreach (FirLineItem point in points)
                        lineitem.FirstOrDefault().DataPoints.Add(point);
                }
            }
        }

        public void ResetFIREQ(DevMess dm,  bool IsPhase)
        {
            // The suffix is mulitToneSpeaker.midStr when speakerGroupCount equals
            // mulitToneSpeaker.midStrInt, otherwise speaker.midStr. curMess_Temp is replaced on
            // each pass, so afterwards it holds only the last band's two entries.
            for (int EQnum = 1; EQnum <= (int)dm["eqNum"]; EQnum++)
            {
                string key = EQTypeStr + (speakerGroupCount == mulitToneSpeaker.midStrInt ? mulitToneSpeaker.midStr : speaker.midStr);
                curMess_Temp = new DevMess("peqParamEs");
                curMess_Temp.channelID = (byte)curMess["id"];
                curMess_Temp[key + EQnum] = dm[key + EQnum];
                curMess_Temp[key + EQnum +  (speakerGroupCount == mulitToneSpeaker.midStrInt ? mulitToneSpeaker.midStr : speaker.midStr)] = dm[key + EQnum + ( speakerGroupCount == mulitToneSpeaker.midStrInt ? mulitToneSpeaker.midStr : speaker.midStr) ];
            }
        }

        #region 手动计算曲线

        /// <summary>
        /// 更新Mag图
        /// </summary>
        public void UpdateEQChart()
        {
            // Both parameterless forms pass false as the second argument. This one also uses the
            // current MagOrPhase.
            UpdateEQChart(MagOrPhase, false);
        }
        public void UpdateEQChart(bool magOrPhase)
        {
            UpdateEQChart(magOrPhase, false);
        }

        /// <summary>
        /// 转换给定的幅度数组为相位
        /// </summary>
        public double[] ConverterMagToPhase(double min, double max, double[] mags)
        {
            // Shifts every value by one constant offset, which keeps the curve's shape. For
            // example, with max 20, min -40, magDivPhaseOffset 30 and mags ranging from -10 to 5:
            // phaseMin is -40, phaseMax is -10, dMax is max(15, -30) = 15, the offset is -25, so 5
            // maps to -20. An empty array throws from Max.
            var phaseMin = max - 60;
            var phaseMax = phaseMin + magDivPhaseOffset;
            var dMax = Math.Max(max - mags.Max(), min - mags.Min());
            double offsetMin = phaseMax - dMax;
            var dataLenth = mags.Length;
            var phaseLine = new double[dataLenth];
            for (int i = 0; i < dataLenth; i++)
            {
                phaseLine[i] = mags[i] + offsetMin;
            }
            return phaseLine;
        }

        public void RefreshMagSpeakerLine()
        {
            // The speaker magnitude points are built once and written to both the magnitude line
            // and its "Phase"-keyed counterpart.
            var points = GetDataPoint(this.XAxisDataPoints, this.SpeakerMagDataPoints);
            UpDataChartFirDataPoints(ePointMagKey, points, Enum_FIR_ChartType.dataPoints);
            UpDataChartFirDataPoints(ePointMagKey + "Phase", points, Enum_FIR_ChartType.dataPoints);
            UpDataChartFirDataPoints(ePointTargetKey, GetDataPoint(this.XAxisDataPoints, TargetDataPoints), Enum_FIR_ChartType.dataPoints);
            UpDataChartFirDataPoints(ePointHLKey, GetDataPoint(this.XAxisDataPoints, HLDataPoints), Enum_FIR_ChartType.dataPoints);
            UpDataChartFirDataPoints(ePointResonanceKey, GetDataPoint(this.XAxisDataPoints, ResonanceDataPoints), Enum_FIR_ChartType.dataPoints);
            UpDataChartFirDataPoints(ePointTargetResponseKey, GetDataPoint(this.XAxisDataPoints, TargetResponseDataPoints), Enum_FIR_ChartType.dataPoints);
        }
        public void RefreshPhaseSpeakerLine()
        {
            var points = GetDataPoint(this.XAxisDataPoints, this.SpeakerPhaseDataPoints);
            UpDataChartFirDataPoints(ePointPhaseKey, points, Enum_FIR_ChartType.dataPoints);
        }
        public void RefreshSperkerLineData()
        {
            // Magnitude comes first: its lines and the EQ chart are refreshed before the phase
            // data is generated from YAxisMin and magDivPhaseOffset.
            this.SpeakerMagDataPoints = PrcocessResponse_K6.Jenerator(this.XAxisDataPoints.ToList(), magData.ToList(), target.myThreshol, target.hfShulv, target.highFrequencyCut);
            RefreshMagSpeakerLine();
            UpdateEQChart();

            SpeakerPhaseDataPoints = DyphaDataHelper.Jenerator(this.XAxisDataPoints.ToList(), phaData.ToList(), this.YAxisMin, magDivPhaseOffset);
            RefreshPhaseSpeakerLine();
        }

        public List<FirLineItem> GetDataPoint(double[] axisXs, float[] axisYs)
        {
            List<FirLineItem> DataPoints = new List<FirLineItem>();
            // Y values are read one index ahead: with 200 points, x[0..199] pairs with y[1..200].
            // axisYs therefore needs ChartPointNum + 1 entries. Null or fewer than two values give
            // an empty list.
            if (axisYs != null && axisYs.Length > 1)
            {
                for (int i = 0; i < ChartPointNum; i++)
                {
                        DataPoints.Add(new FirLineItem((float)axisXs[i], axisYs[i+1]));
                }
            }    
            return DataPoints;
        }

        public List<FirLineItem> GetDataPoint(double[] axisXs, double[] axisYs)
        {
            List<FirLineItem> DataPoints = new List<FirLineItem>();
            // No offset here: x[i] pairs with y[i]. Both arrays need ChartPointNum entries, and a
            // null array gives an empty list.
            if (axisYs != null && axisXs != null)
            {
                for (int i = 0; i < ChartPointNum; i++)
                {
                    DataPoints.Add(new FirLineItem((float)axisXs[i], (float)axisYs[i]));
                }
            }
            return DataPoints;
        }

        private float[] FIR_EQ_Algorithm(ObservableCollection<FIR_EQModel> eqlist, int datalenght)
        {
            // The first six bands are always used, so eqlist needs at least six items. The
            // high-pass slot is bypassed with type 1, and the low-pass slot is left active with
            // type 0.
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
                // Without focusHz the stored value is mapped to Hz as 22000 / 2^((4700 − value) /
                // 94). A value of 4700 gives 22000 and 4606 gives 11000.
                if (focusHz)
                {
                    peq[i].f0 = tHp[i].Freq;
                }
                else
                {
                    peq[i].f0 = 22000 / Math.Pow(2, (4700 - tHp[i].Freq) / 94);
                }

                peq[i].bypass = tHp[i].Bypass;

                peq[i].bandType = (uint)eqlist[i].Type;

                // The slope is passed as Q_Slope times 10.
                peq[i].slope = tHp[i].Q_Slope * 10;
            }

            Algorithm algorithm = new Algorithm(datalenght);

            return algorithm.fir_eq_hlplpf_gen_coef(hl, peq, false);
        }

        /// <summary>
        /// 根据一组EQ滤波参数生成对应的曲线
        /// 返回幅度与相位
        /// </summary>
        private Tuple<double[], double[]> EQ_Algorithm(ObservableCollection<FIR_EQModel> eqlist, uint sample, uint chartPointNum)
        {
            // Every slot passed is null and no high or low pass is given, so MakePeqLine takes its
            // bypass branch for each band.
            return MakePeqLine(new ProPeq[eqlist.Count], null, null, chartPointNum);
        }

        private Tuple<double[], double[]> MakePeqLine(ProPeq[] peqs, ProHlpf hpf, ProHlpf lpf, uint chartPointNum)
        {
            // If "fsample" does not parse, the sample rate is 0.
            double.TryParse(this.curMess["fsample"], out var sample);

            #region 初始化Masters
            // Dividers are added until there is one per band and are reused across calls; the list
            // never shrinks. The loop below always indexes six, so six dividers must exist.
            while (DividerMasters.Count < peqs.Length)
            {
                var dMaster = new PeqDivider(sample, chartPointNum);
                DividerMasters.Add(dMaster);
            }
            #endregion

            #region 更新所有PEQ
            PeqDivider hMaster = null; PeqDivider lMaster = null;
            if (hpf != null && lpf != null)
            {
                hMaster = new PeqDivider(sample, chartPointNum); hMaster.Params = hpf.Params;
                lMaster = new PeqDivider(sample, chartPointNum); lMaster.Params = lpf.Params;
            }
            var allPeqsCount = 6;
            double[] magsC = null; double[] phasC = null;
            if (peqs != null && peqs.Any())
                for (int i = 0; i < allPeqsCount; i++)
                {
                    var master = DividerMasters[i];
                    // An active band copies its parameters into its divider. A missing or bypassed
                    // band marks the divider bypassed under a lock on that divider.
                    if (peqs[i] != null && peqs[i].BypassParam == 0)
                    {
                        master.Params = peqs[i].Params;
                    }
                    else
                    {
                        lock (master)
                        {
                            master.BypassParam = 1;
                        }
                    }
                    var (madMag, ndPhase) = master.CalcMagAndPhase();
                    // Magnitudes accumulate element-wise. A running sum whose total is exactly 0
                    // is replaced by the next band's curve instead of being added to.
                    if (magsC == null)
                    {
                        magsC = madMag;
                    }
                    else
                    if (magsC.Sum() == 0)
                    {
                        magsC = madMag;
                    }
                    else
                    {
                        for (int n = 0; n < magsC.Length; n++)
                        {
                            magsC[n] += madMag[n];
                        }
                    }
                    // Phase is not accumulated: it comes from the first band, and is replaced only
                    // while its sum is 0.
                    if (phasC == null)
                    {
                        phasC = ndPhase;
                    }
                    else
                    if (phasC.Sum() == 0)             //消除相位
                    {
                        phasC = ndPhase;
                    }

                }
            #endregion

            // The base curve comes from the first band alone. The summed bands and the high/low
            // pass are combined into it only when both hpf and lpf were given.
            var (kMags, kPhas) = purePeqXY(peqs?.FirstOrDefault(), sample, this.ChartPointNum);
            if (hMaster != null && lMaster != null)
            {
                var (hMags, hPhas) = hMaster.CalcMagAndPhase();
                var (lMags, lPhas) = lMaster.CalcMagAndPhase();

                (kMags, kPhas) = (hMags, hPhas).sumTo((lMags, lPhas));
                (kMags, kPhas) = (kMags, kPhas).sumTo((magsC, phasC));
            }

            return Tuple.Create(kMags, kPhas);
        }

        private void ResetEQAndHLP(ProPeq[] peqs, ProHlpf hpf, ProHlpf lpf, ref tHlpfParam[] hlps, ref tEqParam[] peqlist)
        {
            if (peqs != null && peqs.Any())
            {
                // Frequencies are multiplied by 10 and so are the PEQ slopes. peqs must be at
                // least as long as peqlist, and null entries leave their slot unchanged.
                for (int i = 0; i < peqlist.Length; i++)
                {
                    if (peqs[i] != null)
                    {
                        peqlist[i].f0 = peqs[i].Frequency * 10;
                        peqlist[i].bypass = (uint)peqs[i].BypassParam;
                        peqlist[i].bandType = (uint)peqs[i].Type;
                        peqlist[i].slope = peqs[i].QSlope * 10;
                    }
                }
            }
            #region 高低通设置
            //高低通
            if (hpf != null)
            {
                // High- and low-pass slopes are copied without the ×10 scaling used for the PEQ
                // bands.
                hlps[0].f0 = hpf.Frequency * 10;
                hlps[0].bypass = (uint)hpf.BypassParam;
                hlps[0].bandType = (uint)hpf.Type;
                hlps[0].slope = hpf.QSlope;
            }
            else
            {
                // A missing filter defaults to 10000 (1000 × 10), bypassed, with slope 0.5. The
                // band type is 1 for the high slot and 0 for the low slot.
                hlps[0].f0 = 1000 * 10;
                hlps[0].bypass = 1;
                hlps[0].bandType = 1;
                hlps[0].slope = 0.5;
            }
            if (lpf != null)
            {
                hlps[1].f0 = lpf.Frequency * 10;
                hlps[1].bypass = (uint)lpf.BypassParam;
                hlps[1].bandType = (uint)lpf.Type;
                hlps[1].slope = lpf.QSlope;
            }
            else
            {
                hlps[1].f0 = 1000 * 10;
                hlps[1].bypass = 1;
                hlps[1].bandType = 0;
                hlps[1].slope = 0.5;
            }
            #endregion
        }
        #endregion
    }
}
