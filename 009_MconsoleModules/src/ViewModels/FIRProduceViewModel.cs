/*
 * Backs an FIR design page: it lists the device's FIR filter channels, loads calibration curves
 * into ChartDataList, turns selected curves into FIR coefficients, and puts curves on FirChartList
 * for plotting. ChannelSelect rebuilds the channel list on navigation and whenever CSysMess
 * reports a DM change. RefreshSperkerLineData and its async twin read FIR calibration nodes and
 * tag each line as magnitude or phase. FIRProduce hands the tagged lines to ProduceFIR, which
 * builds a 65536-bin target magnitude, designs the filter and leaves the coefficients in FirData
 * for Export_Click. GetMoreData interpolates curves at given frequencies for both design and
 * display.
 */
using Mconsole.Controls.Model;
using Mconsole.Controls.UserControls;
using DevOperate;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Media;
using Mconsole.Commom;
using Mconsole.Commom.Args;
using Mconsole.Commom.Events;
using Mconsole.Commom.Extensions;
using Mconsole.Modules.Models.FIR;
using Mconsole.RBAC.Server.Models;
using Microsoft.Expression.Drawing.Core;
using Newtonsoft.Json;
using Prism.Commands;
using Prism.Ioc;
using Prism.Regions;
using DevOperate.SystemM.ParameterModel;

namespace Mconsole.Modules.ViewModels
{
    /// <summary>
    /// Works on the inherited ChartDataList (source curves) and FirChartList (plotted curves)
    /// against the device held in OperateDevice.
    /// </summary>
    public class FIRProduceViewModel : DesignePageBase
    {
        public FIRProduceViewModel()
        {
            // Every DM change re-runs ChannelSelect, so the channel list and its selection follow
            // the current DM; the event's three arguments are ignored.
            CSysMess.CurDMChanged += CSysMess_CurDMChanged;
        }

        private void CSysMess_CurDMChanged(string arg1, DevRelatedInfo arg2, DevMess arg3)
        {
            ChannelSelect();
        }

        public ObservableCollection<FIR_EQModel> FIR_EQList { get; set; } = new ObservableCollection<FIR_EQModel>();
        public ObservableCollection<ComboxItemInt> Taps { get; set; } = new ObservableCollection<ComboxItemInt>();
        /// <summary>
        /// Tap count chosen for design; FIRProduce falls back to 64 when nothing is selected, while
        /// TapsSelect reads it directly.
        /// </summary>
        public ComboxItemInt SelectTap { get; set; }
        public ObservableCollection<FirComboxItemStr> FIRChannelList { get; set; } = new ObservableCollection<FirComboxItemStr>();
        public FirComboxItemStr SelectFIRChannel { get; set; }
        /// <summary>
        /// Output gain in dB, passed to ProduceFIR as alt and applied to every coefficient as
        /// 10^(Ms/20) rounded to two decimals.
        /// </summary>
        public float Ms { get; set; }
        /// <summary>
        /// Sampling rate in Hz for design; zero or less makes FIRProduce use 48000.
        /// </summary>
        public int Freq { get; set; }
        /// <summary>
        /// Name handed to Utility.ToTXT on export; Export_Click refuses to run while it is null or
        /// empty.
        /// </summary>
        public string FIRName { get; set; }
        /// <summary>
        /// Coefficients from the last FIRProduce run, read by Export_Click.
        /// </summary>
        private float[] FirData { get; set; }

        /// <summary>
        /// Each read of these properties builds a new DelegateCommand wrapping the method.
        /// </summary>
        public DelegateCommand TapsSelectCommand => new DelegateCommand(TapsSelect);
        public DelegateCommand ChannelSelectCommand => new DelegateCommand(ChannelSelect);

        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            base.OnNavigatedTo(navigationContext);
            // Rebuilds the channel list each time the page is shown, so it matches the device's
            // filters at that moment.
            ChannelSelect();
        }

        /// <summary>
        /// Handles the commands of the function drop-down menu.
        /// </summary>
        /// <param name="key"></param>
        public override void Function_Click(string key)
        {
            switch (key)
            {
                case FIR.LOAD_TARGET:
                    break;
                case FIR.LOAD_FIR:
                    break;
                case FIR.LOAD_HEARN_FIR:
                    break;
                default:
                    break;
            }
        }

        private void FIRProduce()
        {
            // Only ticked lines take part; the list is copied before the background task, so later
            // selection changes don't alter which lines this run uses.
            var dataList = ChartDataList.Where(p => p.IsSelected).ToList();
            if (dataList.Count <= 0)
            {
                NotifierHelper.Send(new NotifierArgs { Header = "FIR PRODUCE", PromptWord = $"请先选择曲线数据！", Type = NotifyType.Warning, PopupType = PopupType.NoTimer });
                return;
            }
            // Cleared first and set only when the background design finishes, so an export during
            // the run finds no coefficients instead of those from an earlier design.
            FirData = null;
            Task.Run(() =>
            {
                var resultMagList = new List<FirLineItem>();
                var resultPhaseList = new List<FirLineItem>();
                // Only the first selected line of each tag is used. Without a magnitude line an
                // empty list goes in, and ProduceFIR then uses its built-in target curve for every
                // bin below 20000 Hz.
                var firMagList = dataList.FirstOrDefault(p => p.MapTagType == (int)DevOperate.SysEnum.MapTag.FIR_MAG);
                if (firMagList != null)
                {
                    resultMagList = firMagList.ValidList;
                }
                var firPhaseList = dataList.FirstOrDefault(p => p.MapTagType == (int)DevOperate.SysEnum.MapTag.FIR_PHASE);
                if (firPhaseList != null)
                {
                    resultPhaseList = firPhaseList.ValidList;
                }
                const int samplingRate = 48000;
                // Defaults are 64 taps and 48000 Hz, and Ms becomes the alt gain. Item1 is the
                // 65536-point design magnitude, Item2 the coefficients.
                var result = ProduceFIR(resultMagList, resultPhaseList, SelectTap?.Value ?? 64, Freq > 0 ? Freq : samplingRate, alt: Ms);
                resultMagList = result.Item1;
                FirData = result.Item2;
                // Overwrites the result line's values. If no selected line is tagged
                // FIR_MAG_RESULT, a warning is shown instead.
                var resultLine = dataList.FirstOrDefault(p => p.MapTagType == (int)DevOperate.SysEnum.MapTag.FIR_MAG_RESULT);
                if (resultLine != null)
                    resultLine.ValidList = resultMagList;
                else
                    NotifierHelper.Send(new NotifierArgs { Header = "FIR PRODUCE", PromptWord = "No result curve selected!", Type = NotifyType.Warning, PopupType = PopupType.NoTimer });
            });
        }

        /// <summary>
        /// 导出FIR系数
        /// </summary>
        private void Export_Click()
        {
            if (string.IsNullOrEmpty(FIRName))
            {
                NotifierHelper.Send(new NotifierArgs { Header = "FIR EXPROT", PromptWord = $"请先产生FIR系数！", Type = NotifyType.Warning, PopupType = PopupType.NoTimer });
                return;
            }
            if (FirData == null || FirData.Length <= 0)
            {
                NotifierHelper.Send(new NotifierArgs { Header = "FIR EXPROT", PromptWord = $"FIR系数有效数据为空！", Type = NotifyType.Warning, PopupType = PopupType.NoTimer });
                return;
            }

            // Writing runs off the UI thread; the notification reports whether Utility.ToTXT
            // returned true.
            Task.Run(() =>
            {
                if (Utility.ToTXT(FirData, FIRName))
                    NotifierHelper.Send(new NotifierArgs { Header = "FIR EXPROT", PromptWord = $"成功导出！", Type = NotifyType.Success, PopupType = PopupType.NoTimer });
                else
                    NotifierHelper.Send(new NotifierArgs { Header = "FIR EXPROT", PromptWord = $"导出失败！", Type = NotifyType.Warning, PopupType = PopupType.NoTimer });
            });
        }

        /// <summary>
        /// Show FIR curve
        /// </summary>
        /// <param name="key"></param>
        public override void LineShow_Click(string key)
        {
            // Keys other than the two handled leave firType empty and brush null; the selected
            // lines are then still added to the chart with that empty type.
            var firType = string.Empty;
            Brush brush = null;
            switch (key)
            {
                case SysEnum.FIR.LINE_FIR:
                    firType = FIR.LINE_FIR_FR;
                    brush = new SolidColorBrush(Colors.Red);
                    break;
                case SysEnum.FIR.LINE_FIR_STEREO:
                    firType = FIR.LINE_FIR_FR_STEREO;
                    brush = new SolidColorBrush(Colors.Green);
                    break;
                default:
                    break;
            }
            var dataList = ChartDataList.Where(p => p.IsSelected).ToList();
            if (dataList.Count <= 0)
            {
                NotifierHelper.Send(new NotifierArgs { Header = "FIR EXPROT", PromptWord = $"请先选择曲线数据！", Type = NotifyType.Warning, PopupType = PopupType.NoTimer });
                return;
            }
            Task.Run(() =>
            {
                foreach (var lineItem in dataList)
                {
                    // Before each add, the first selected chart entry whose FIRType equals this
                    // type is dropped, and the source line is stamped with the type.
                    var model = FirChartList.FirstOrDefault(p => p.IsSelected && p.FIRType == firType);
                    lineItem.Type = firType;
                    if (model != null)
                    {
                        FirChartList.Remove(model);
                    }
                    FirChartList.Add(new FIRChartModel
                    {
                        Type = firType,
                        Name = lineItem.MapName,
                        Color = brush,
                        ValueList = lineItem.ValidList
                    });
                }
            });
        }

        /// <summary>
        /// Same flow as LineShow_Click, but maps the target-curve keys to the target FR types.
        /// </summary>
        public override void TargetLineShow_Click(string key)
        {
            var firType = string.Empty;
            Brush brush = null;
            switch (key)
            {
                case SysEnum.FIR.LINE_TARGET_FIR:
                    firType = FIR.LINE_TARGET_FIR_FR;
                    brush = new SolidColorBrush(Colors.Red);
                    break;
                case SysEnum.FIR.LINE_TARGET_FIR_STEREO:
                    firType = FIR.LINE_TARGET_FIR_FR_STEREO;
                    brush = new SolidColorBrush(Colors.Green);
                    break;
                default:
                    break;
            }
            var dataList = ChartDataList.Where(p => p.IsSelected).ToList();
            if (dataList.Count <= 0)
            {
                NotifierHelper.Send(new NotifierArgs { Header = "FIR EXPROT", PromptWord = $"请先选择曲线数据！", Type = NotifyType.Warning, PopupType = PopupType.NoTimer });
                return;
            }
            Task.Run(() =>
            {
                foreach (var lineItem in dataList)
                {
                    var model = FirChartList.FirstOrDefault(p => p.IsSelected && p.FIRType == firType);
                    lineItem.Type = firType;
                    if (model != null)
                    {
                        FirChartList.Remove(model);
                    }
                    FirChartList.Add(new FIRChartModel
                    {
                        Type = firType,
                        Name = lineItem.MapName,
                        Color = brush,
                        ValueList = lineItem.ValidList
                    });
                }
            });
        }

        public override void UpdateData()
        {
            // Replaces the whole list: each curve from ProjectApi.GetValidCurve becomes one line
            // named by its key, with IsSelected and MapTagType not set here.
            ChartDataList.Clear();
            var data = ProjectApi.GetValidCurve(OperateDevice, false);
            foreach (var item in data)
            {
                ChartDataList.Add(new FIRLineModel
                {
                    MapName = item.Key,
                    ValidList = item.Value.ToList()
                });
            }
        }

        public void ChartLineShow()
        {
            // Needs at least one selected source line; otherwise only a log entry is written.
            if (ChartDataList.Count(p => p.IsSelected) == 0)
            {
                LogHelper.WriteLog("Please Choice Curve!");
                return;
            }
            // Chart entries already showing a selected FIR response, mono or stereo.
            var chartDatas = FirChartList.Where(p =>
                    (p.IsSelected &&
                    (p.ShowType == SysEnum.FIR.LINE_FIR_FR || p.ShowType == SysEnum.FIR.LINE_FIR_FR_STEREO)))
                    .ToList();
            var tempData = ChartDataList.Where(p => p.IsSelected).ToList();
            if (tempData.Count == 0)
            {
                if (chartDatas == null || chartDatas.Count == 0)
                {
                    NotifierHelper.Send(new NotifierArgs { Header = MConsoleMessage.NotifyHeader.FIRProduce, PromptWord = MConsoleMessage.FIRProduceTip.NoDataOverLoad, Type = NotifyType.Warning });
                    return;
                }

                foreach (var dataItem in chartDatas)
                {
                    FirChartList.Remove(dataItem);
                }

                NotifierHelper.Send(new NotifierArgs { Header = MConsoleMessage.NotifyHeader.FIRProduce, PromptWord = MConsoleMessage.FIRProduceTip.OverLoadSuccess, Type = NotifyType.Warning });
            }
            else
            {
                var data = tempData[0];
                // Only the first selected line is used, and its MapName prefix before the first
                // '-' is the FIR index: for "3 - Left", as built by RefreshSperkerLineData, Split
                // gives "3 ", which byte.Parse accepts because surrounding whitespace is allowed.
                // A name without a numeric prefix makes byte.Parse throw.
                byte firIndex = byte.Parse(data.MapName.Split('-')[0]);
                // Looks for the device filter node whose parameters give FIR type and this FIR
                // index.
                var filter = OperateDevice.GetAllNodes()
                    .Where(p => p.NodeInfo.GetHeaderID == HeadID.FILTER)
                    .FirstOrDefault(p =>
                    {
                        var filterModel = OperateDevice.GetParameterModels<Filter>(p);
                        return filterModel.Type == (long)SysEnum.T5Filter.FIR && filterModel.FIRIndex == firIndex;
                    });
                // No matching FIR filter aborts with a DevOperateException, leaving FirChartList
                // untouched.
                if (filter == null)
                {
                    throw new DevOperateException(MConsoleMessage.DeviceTip.FIRFilterNotFound);
                }
                var fir = OperateDevice.GetParameterModels<Filter>(filter);
                var data0 = fir.Coeff;

                // Only selected FR entries holding more than one value are removed before the new
                // curve is added.
                chartDatas = FirChartList.Where(p =>
                   (p.IsSelected &&
                   (p.ShowType == SysEnum.FIR.LINE_FIR_FR || p.ShowType == SysEnum.FIR.LINE_FIR_FR_STEREO))
                   && p.ValueList.Count > 1).ToList();
                foreach (var dataItem in chartDatas)
                {
                    FirChartList.Remove(dataItem);
                }
                // GetMoreData samples the line at each value of fir.Coeff, treating them as
                // frequencies; an empty line yields null as the ValueList.
                var dataList = GetMoreData(data.ValidList, data0);
                FirChartList.Add(new FIRChartModel
                {
                    Type = FIR.LINE_FIR_FR,
                    ValueList = dataList,
                    Name = data.MapName
                });
            }
        }

        /// <summary>
        /// Builds tap choices with Display equal to Value. An empty list gives a single entry
        /// holding value, so the combo box always has one choice.
        /// </summary>
        private ObservableCollection<ComboxItemInt> UpdateTaps(List<int> data, int value)
        {
            var result = new ObservableCollection<ComboxItemInt>();
            if (data.Count <= 0)
            {
                result.Add(new ComboxItemInt { Display = value, Value = value });
            }
            else
            {
                data.ForEach(item => result.Add(new ComboxItemInt { Display = item, Value = item }));
            }
            return result;
        }
        /// <summary>
        /// 生成instanc数据。
        /// </summary>
        private void CreateData()
        {
            // Runs the project script at ProjectApi.ScriptPath with this view model loaded into
            // the engine, then replays its commands; the engine is disposed afterwards.
            using (var engine = new ScriptJSEngine(ProjectApi.ScriptPath.ToString()))
            {
                engine.LoadUI(this);

                // Only ClearPlotLine and AddPlotLine act, and other commands are skipped. For
                // AddPlotLine, Arg1 to Arg4 are type, name, colour text and a sequence of values.
                while (engine.Read())
                {
                    switch (engine.Command)
                    {
                        case ARGcScriptCommand.ClearPlotLine:
                            FirChartList.Clear();
                            break;
                        case ARGcScriptCommand.AddPlotLine:
                            FirChartList.Add(new FIRChartModel
                            {
                                Type = engine.Arg1.ToString(),
                                Name = engine.Arg2.ToString(),
                                Color = GetColorBrush(engine.Arg3.ToString()),
                                ValueList = GetDoubleList((engine.Arg4 as IEnumerable).Cast<object>())
                            });
                            break;
                    }
                }
            }
        }

        private void ChannelSelect()
        {
            // Parameter models of every filter node; the query is lazy and runs during the ForEach
            // below, after the list is cleared.
            var filterList = OperateDevice.GetAllNodes()
                .Where(p => p.NodeInfo.GetHeaderID == HeadID.FILTER)
                .Select(item => OperateDevice.GetParameterModels<Filter>(item));
            FIRChannelList.Clear();
            filterList.ForEach(item =>
            {
                // Only FIR filters whose attribute is ILD become channels; Display and Tag both
                // hold the FIR index as text.
                if ((SysEnum.T5Filter.FIR == (SysEnum.T5Filter)item.Type.Value)
                    && (SysEnum.MesBlockLoadAttr.ILD == (SysEnum.MesBlockLoadAttr)item.Attribute.Value))
                {
                    FIRChannelList.Add(new FirComboxItemStr
                    {
                        Display = $"{item.FIRIndex}",
                        Tag = item.FIRIndex.ToString()
                    });
                }
            });
            // Picks the channel whose Tag equals the current DM's map tag index; if none matches,
            // SelectFIRChannel becomes null and both refresh methods return early.
            SelectFIRChannel = FIRChannelList.FirstOrDefault(item => item.Tag.Equals(SysEnum.MapTagExtension.GetMapTagIndex(OperateDevice.CurDM)));
        }

        public void RefreshSperkerLineData()
        {
            if (SelectFIRChannel == null) return;
            // Tag holds a FIR index written by ChannelSelect, so it parses as an integer; it only
            // forms the line-name prefix.
            var speakerIndex = ulong.Parse(SelectFIRChannel.Tag);
            ChartDataList.Clear();
            // The channel's Value is read as a speaker-type display name. A calibration node whose
            // CalType equals that type plus one becomes the magnitude line, and every other node a
            // phase line.
            var type = FirSpeakerType.GetEnumByDisplayName(SelectFIRChannel.Value);
            OperateDevice.TryGetAllNodes(HeadID.FIR_CAL_DATA, itemNode =>
            {
                var firCalData = OperateDevice.GetParameterModels<FIR_CalData>(itemNode);
                // Names take the form "<index> - <attribute name>", which ChartLineShow parses
                // back to a FIR index.
                var mapName = $"{speakerIndex} - {Enum.GetName(typeof(SysEnum.Mesc_TargetSpeakerType), (SysEnum.Mesc_TargetSpeakerType)firCalData.Attribute)}";
                if (firCalData.CalType.Equals((int)type + 1))
                {
                    // Both branches fill ValidList and PhaseValidList from the same GetFir32DSPs
                    // data and mark the line selected, so FIRProduce picks it up without user
                    // action.
                    ChartDataList.Add(new FIRLineModel
                    {
                        MapName = mapName,
                        ValidList = firCalData.GetFir32DSPs().ToList(),
                        MapTagType = (int)DevOperate.SysEnum.MapTag.FIR_MAG,
                        PhaseMapName = $"{mapName} - phase",
                        PhaseValidList = firCalData.GetFir32DSPs().ToList(),
                        IsSelected = true,
                    });
                }
                else
                {
                    ChartDataList.Add(new FIRLineModel
                    {
                        MapName = mapName,
                        ValidList = firCalData.GetFir32DSPs().ToList(),
                        MapTagType = (int)DevOperate.SysEnum.MapTag.FIR_PHASE,
                        PhaseMapName = $"{mapName} - phase",
                        PhaseValidList = firCalData.GetFir32DSPs().ToList(),
                        IsSelected = true
                    });
                }
                return true;
            });
        }

        public async void RefreshSperkerLineDataAsync()
        {
            if (SelectFIRChannel == null) return;
            var speakerIndex = ulong.Parse(SelectFIRChannel.Tag);
            ChartDataList.Clear();

            // The continuation runs after the nodes arrive, and a failed fetch surfaces through
            // items.Result. Because the method is async void, callers can't await it or observe
            // its exceptions.
            await OperateDevice.GetAllNodesAsync(HeadID.FIR_CAL_DATA).ContinueWith(items =>
            {
                // Nodes are handled in parallel, so lines reach ChartDataList in completion order,
                // not node order.
                Parallel.ForEach(items.Result, item =>
                {
                    var firCalData = OperateDevice.GetParameterModels<FIR_CalData>(item);
                    var mapName = $"{speakerIndex} - {Enum.GetName(typeof(SysEnum.Mesc_TargetSpeakerType), (SysEnum.Mesc_TargetSpeakerType)firCalData.Attribute)}";
                    // Here the tag comes straight from CalType minus one, so CalType 1 maps to
                    // MapTag value 0; phase fields are set only for FIR_PHASE lines.
                    var type = (DevOperate.SysEnum.MapTag)(firCalData.CalType.Value - 1);
                    var lineItem = new FIRLineModel
                    {
                        MapName = mapName,
                        ValidList = firCalData.GetFir32DSPs().ToList(),
                        MapTagType = (int)type,
                        IsSelected = true,
                    };
                    if ((int)DevOperate.SysEnum.MapTag.FIR_PHASE == (int)type)
                    {
                        lineItem.PhaseMapName = $"{mapName} - phase";
                        lineItem.PhaseValidList = firCalData.GetFir32DSPs().ToList();
                    }
                    // Each line is built on a worker thread and added through the UI dispatcher,
                    // which blocks the worker until the add is done.
                    System.Windows.Application.Current.Dispatcher.Invoke(() => ChartDataList.Add(lineItem));
                });
            });
        }

        public void TapsSelect()
        {
            // Entries built by UpdateTaps have equal Display and Value and so take the
            // EqChartModel branch; SetPopWindows runs in either case.
            if (SelectTap.Value.Equals(SelectTap.Display))
            {
                EqChartModel();
            }
            else
            {
                TargetEqChartModel();
            }
            SetPopWindows();
        }

        /// <summary>
        /// Builds a firFreNun-bin target magnitude from the measured curve, hands it to
        /// WinIL.FIR_Design_Feq, then mirrors and scales the resulting taps into the coefficient
        /// array. Returns the magnitude bins with Freq unset, plus the coefficients.
        /// </summary>
        private Tuple<List<FirLineItem>, float[]> ProduceFIR(List<FirLineItem> magList, List<FirLineItem> phaseList,
            int taps, int freq, int firFreNun = 65536, float alt = 0.0f, int firWindowtype = 4)
        {
            // start is 20 with more than 64 taps, else 50; it sets the bin where the built-in
            // target slope reaches zero (x + 20000 - start) and feeds the log factor.
            var start = taps > 64 ? 20 : 50;
            var end = firFreNun;
            var targetNumLow = -60;
            var targetNumHigh = 0;
            var targetResponseFreq = 20000;
            // Produces 100 evenly spaced split points from 0 to the last index of magList. With
            // an empty magList the final point is -1.
            var magPartNum = PartsForEqual(0, magList.Count - 1, 100);

            // Index 0 is never written by the loop below and stays 0.
            float[] firMagList = new float[firFreNun];

            Parallel.For(1, firFreNun, i =>
            {
                // x is bins per Hz, about 1.365 for 65536 bins at 48000 Hz; bin i sits at i * freq
                // / firFreNun Hz, about 0.732 Hz per bin in that case.
                var x = firFreNun * 1.0f / freq;
                var y = (20000 - start) * 1.0f;
                // Since log10(20^0) is 0, this is 6.505 - (i - x) * 6.505 / y, which falls
                // linearly from 6.505 at i = x to zero at i = x + y, about bin 19951 when start is
                // 50.
                var targetNum = (Math.Log10(Math.Pow(20, 5)) + (i - x) * (Math.Log10(Math.Pow(20, targetNumHigh)) - Math.Log10(Math.Pow(20, 5)) / y));
                var fFrequency = i * freq * 1.0f / firFreNun;
                if (fFrequency < 20000)
                {
                    // Both branches give 20^(-|targetNum|), so targetNum 1 or -1 each becomes
                    // 0.05.
                    if (targetNum < 0)
                        targetNum = (float)(1 * Math.Pow(20, targetNum));
                    else
                        targetNum = (float)(1 / Math.Pow(20, targetNum));
                    var fTemp = Math.Log10(Math.Pow(2, 105));
                    float log;
                    // end equals firFreNun, and with the default 65536 every frequency below 20000
                    // passes, so dbTmp and the branch that uses it only apply when firFreNun is
                    // below 20000.
                    if (fFrequency <= end)
                        log = start * 1.0f / end;
                    else
                        log = (fFrequency - start) * 1.0f / (targetResponseFreq - start);

                    var dbTmp = (float)(Math.Log10(Math.Pow(2, -105)) + log * ((Math.Log10(Math.Pow(2, 70)) - Math.Log10(Math.Pow(2, -105)))));
                    if (fFrequency <= end)
                    {
                        // Ten-Hz slots pick a magPartNum segment, capped at the last slot: with
                        // 100 split points, every frequency from 990 Hz up uses slot 99.
                        int itmp = (int)(fFrequency / 10);
                        if (itmp >= magPartNum.Length) itmp = magPartNum.Length - 1;
                        //分段从目标曲线获取相应的目标值。
                        if (fFrequency < 10)
                            firMagList[i] = (float)targetNum;
                        else
                        {
                            // Interpolates the measured magnitude at this bin's frequency. The
                            // slice runs between the magPartNum indices around this slot. An
                            // empty result counts as zero dB.
                            var compensator = GetMoreData(magList.Skip((int)magPartNum[itmp - 1]).Take((int)magPartNum[itmp] - (int)magPartNum[itmp - 1] + 1).ToList(), new float[] { fFrequency })?.FirstOrDefault()?.Value ?? 0f;
                            // A near-zero reading, within 0.001 dB, keeps the built-in target
                            // value.
                            if (Math.Abs(compensator) <= 0.001)
                                firMagList[i] = (float)targetNum;
                            else
                            {
                                // Both branches give 10^(-|c|/20): a reading of +6 or -6 dB
                                // becomes about 0.501, so the sign of the measurement is dropped.
                                firMagList[i] = Math.Abs(compensator) >= 56.0f ? (float)(1 * Math.Pow(10, (float)(-1.0 * Math.Abs(compensator) / 20.0))) : (float)(1 / Math.Pow(10, (float)(Math.Abs(compensator) / 20.0)));
                            }
                        }
                    }
                    else
                    {
                        firMagList[i] = (float)(Math.Pow(10, dbTmp / 20.0));
                    }
                }
                else
                {
                    // Bins at or above 20000 Hz are zeroed.
                    firMagList[i] = 0;
                }

             }
            );
            //创建fir的参数
            WinIL.FIR_Design_Feq fir_Design_Feq = new WinIL.FIR_Design_Feq(firMagList, firFreNun, freq);


            //计算滤波器的阶数
            int TextFirTap = (int)(firFreNun * 8.0f / 44100.0f + 1) / 2;
            // TextFirTap is (int)(65536 * 8 / 44100 + 1) / 2 = 12 / 2 = 6 with the default bin
            // count. After odd counts are rounded up, any request over 13 taps is cut to 13 with a
            // warning, so the default 64 ends at 13.
            if (taps % 2 != 0)
                taps += 1;
            if (taps > TextFirTap * 2 + 1)
            {
                taps = TextFirTap * 2 + 1;
                var str = $"FIR filter will auto add to {taps} ";
                NotifierHelper.Send(new NotifierArgs { Header = "FIR Produce", PromptWord = str, Type = NotifyType.Warning, PopupType = PopupType.NoTimer });
            }

            //生产得到fir滤波器设计与系数
            var tapIndex = (taps / 2) - 1;
            var firData = new List<float>();
            // tapIndex is taps / 2 - 1, e.g. 5 for 13 taps. The first loop writes
            // TapsArray[tapIndex] down to TapsArray[0] and the second appends TapsArray[1] onward,
            // giving a sequence mirrored around element 0. Up to 10 taps each entry's Value is
            // used, above that its Info.
            for (int i = 0; i <= tapIndex && i < fir_Design_Feq.TapsArray.Length; i++)
            {
                // The gain 10^(alt/20) is formatted with two decimals and parsed back, so alt 6 dB
                // gives 1.995, rounded to 2.00, and alt 0 gives exactly 1.
                if (taps <= 10)
                    firData.Add(fir_Design_Feq.TapsArray[tapIndex - i].Value * float.Parse(string.Format("{0:F2}", Math.Pow(10, alt / 20.0))));
                else
                    firData.Add(fir_Design_Feq.TapsArray[tapIndex - i].Info * float.Parse(string.Format("{0:F2}", Math.Pow(10, alt / 20.0))));
            }
            for (int i = 1; i < fir_Design_Feq.TapsArray.Length; i++)
            {
                if (taps <= 10)
                    firData.Add(fir_Design_Feq.TapsArray[i].Value * float.Parse(string.Format("{0:F2}", Math.Pow(10, alt / 20.0))));
                else
                    firData.Add(fir_Design_Feq.TapsArray[i].Info * float.Parse(string.Format("{0:F2}", Math.Pow(10, alt / 20.0))));
            }
            //fir幅频响应曲线数据
            var result = new List<FirLineItem>();
            // One item per bin with only Value set, including bin 0 at zero.
            for (int i = 0; i < firFreNun; i++)
                result.Add(new FirLineItem
                {
                    Value = firMagList[i]
                });

            //计算输入的相位
            for (int i = 0; i < phaseList.Count; i++)
            {
                // Phase values at or beyond ±5000 are shifted by +360 in place, which changes the
                // caller's line items; the phase list is not part of the returned result.
                if (phaseList[i].Value <= -5000 || phaseList[i].Value >= 5000)
                {
                    phaseList[i].Value += 360;
                }
            }
            return new Tuple<List<FirLineItem>, float[]>(result, firData.ToArray());
        }

        public List<FirLineItem> GetMoreData(List<FirLineItem> dataList, float[] points)
        {
            // Null or empty input gives null rather than an empty list, which is why callers use
            // ?. on the result.
            if (dataList == null || dataList.Count <= 0) return null;
            var result = new List<FirLineItem>();
            foreach (var item in points)
            {
                // For each point this scans adjacent pairs. An exact Freq match adds the source
                // item itself, and a point strictly between two Freq values adds an interpolated
                // item. For data (100 Hz, 1) and (200 Hz, 3), point 150 is interpolated, while
                // point 250 matches no pair and takes the last value, 3.
                for (int i = 0; i < dataList.Count - 1; i++)
                {
                    if (item - dataList[i].Freq == 0.0f)
                    {
                        result.Add(dataList[i]);
                        break;
                    }
                    else if ((item - dataList[i].Freq) * (item - dataList[i + 1].Freq) < 0)
                    {
                        // 线性内插。
                        result.Add(new FirLineItem
                        {
                            Freq = item,
                            Value = FIR.LinearInsert(dataList[i].Freq, dataList[i + 1].Freq, dataList[i].Value, dataList[i + 1].Value, item)
                        });
                        break;
                    }
                    // Reaching the last pair without a match adds the last value at the point's
                    // frequency, unless result already holds one entry per point. Points below the
                    // first frequency take this path too, and a single-item dataList runs no
                    // pairs, so its points add nothing.
                    if (i + 2 >= dataList.Count)
                    {
                        if (result.Count >= points.Length)
                            break;
                        result.Add(new FirLineItem { Freq = item, Value = dataList[i + 1].Value });
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Returns number - 1 evenly spaced values starting at minValue, followed by maxValue. For
        /// example (0, 9, 4) gives 0, 3, 6, 9.
        /// </summary>
        public float[] PartsForEqual(float minValue, float maxValue, int number)
        {
            // number must be at least 1, since Enumerable.Range throws for a negative count;
            // number 1 gives just maxValue.
            var values = Enumerable.Range(0, number - 1).Select(p => minValue + p * (maxValue - minValue) / (number - 1)).ToList();
            values.Add(maxValue);
            return values.ToArray();
        }
    }
}
