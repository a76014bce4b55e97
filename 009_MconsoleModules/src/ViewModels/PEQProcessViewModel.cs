using AppHelper;
using AppHelper.Algorithm;
using Mconsole.Controls.Models;
using Mconsole.Modules.Models.EQ;
using DevOperate;
using Prism.Regions;
using System;
using System.Collections.Generic;
using System.Linq;
using static AppHelper.Algorithm.EQAlgorithm;

namespace Mconsole.Modules.ViewModels
{
    /// <summary>
    /// View model for the speaker PEQ screen: builds the chart model and per-channel filter
    /// dictionaries, then hands them to a PEQControlModel.
    /// </summary>
    public class PEQProcessViewModel : ProcessViewModelBase
    {
        /// <summary>
        /// 曲线数据
        /// </summary>
        private EQChartModel _lineData;
        public EQChartModel LineData
        {
            get { return _lineData; }
            set { _lineData = value; }
        }

        private uint _chartPointNum;

        /// <summary>
        /// 曲线点个数
        /// </summary>
        public uint ChartPointNum
        {
            get { return _chartPointNum; }
            set { _chartPointNum = value; }
        }


        private string _changKey;
        public string ChangeKey
        {
            set
            {
                _changKey = value;
                (UIData as PEQControlModel).ChangeKey = value;
            }
            get
            {
                return _changKey;
            }
        }

        /// <summary>
        /// 数据入口 低通  高通不使用bypass
        /// </summary>
        public Dictionary<string, ProPeq[]> PeqList { get; set; }
        /// <summary>
        /// High-pass and low-pass entries are keyed like PeqList, one filter per key.
        /// </summary>
        public Dictionary<string, ProHlpf> HpfList { get; set; }
        public Dictionary<string, ProHlpf> LpfList { get; set; }

        /// <summary>
        /// 专门为ALL BYPASS开辟的数据源
        /// </summary>
        public Dictionary<string, ProBypass> EqAllBypasslist { get; set; }

        private ProBypass _bypass;
        public ProBypass Bypass { get => _bypass; set => _bypass = value; }

        #region 屏蔽All Bypass功能
        bool _ALLBypass;
        public bool ALLBypass
        {
            get
            {
                // With no bypass data, ALL BYPASS reads as off; only a value of 1 counts as on.
                if (Bypass == null)
                {
                    _ALLBypass = false;
                }
                else
                {
                    if (Bypass.All_Bypass == 1)
                    {
                        _ALLBypass = true;
                    }
                    else
                    {
                        _ALLBypass = false;
                    }
                }
                return _ALLBypass;
            }
            set
            {
                // The inverse is passed on, so turning ALL BYPASS on calls BypassChange with
                // false.
                _ALLBypass = value;
                BypassChange(!value);
            }
        }
        #endregion

        public override void CreateData()
        {
            // Uses the first chart only; throws if MEQList is empty.
            this.LineData = ProModel.SourceChartMdel.MEQList[0];
            this.ChartPointNum = (uint)LineData.PointList.Count;

            // The dictionaries must be filled before PEQControlModel is built, since it receives
            // them as they are at this point.
            GetPeqList();
            // _bypass is still null here unless set elsewhere, so ALLBypass evaluates to false.
            UIData = new PEQControlModel(PeqList, HpfList, LpfList, _bypass, ALLBypass, "PEQ", ChartPointNum);

            MakeVisableLine();
            PeqValueChangeEvent();
        }




        #region 私有方法


        /// <summary>
        /// 获取全平坦状态
        /// </summary>
        /// <returns></returns>
        bool GetBypass()
        {
            Bypass = new ProBypass();
            return true;
        }

        /// <summary>
        /// 设置折线图显示的函数
        /// </summary>
        private void MakeVisableLine()
        {
   
        }

        private void PeqValueChangeEvent()
        {
        }

        private void PeqValueChangeEvent(string key)
        {
        }

        public override void Dispose()
        {
        }

        /// <summary>
        /// 初始化peq数据
        /// </summary>
        private void GetPeqList()
        {
            // ToDictionary throws on a duplicate key; each dictionary keeps the source list's
            // keys.
            PeqList = ProModel.ProSource.SPEAKER_PEQ.SourceList.ToDictionary(p => p.Key, t=>t.Value.SpeakerPeq);
            HpfList = ProModel.ProSource.SPEAKER_HPF.SourceList.ToDictionary(p => p.Key, t => t.Value.SpeakerHpf);
            LpfList = ProModel.ProSource.SPEAKER_LPF.SourceList.ToDictionary(p => p.Key, t => t.Value.SpeakerLpf);
            EqAllBypasslist = ProModel.ProSource.SPEAKER_BYPASS.SourceList.ToDictionary(p => p.Key, t => t.Value.SpeakerBypass);
        }

        /// <summary>
        /// 判断ALL按钮是否可用
        /// </summary>
        private void IsBtnAllSetting()
        {
        }


        #endregion


        #region 线控制类

        /// <summary>
        /// 交接表交界
        /// </summary>
        /// <param name="peqs"></param>
        /// <param name="hpf"></param>
        /// <param name="lpf"></param>
        /// <returns></returns>
        private Tuple<double[], double[]> MakePeqLine(ProPeq[] peqs, ProHlpf hpf, ProHlpf lpf, uint chartPointNum)
        {
            // Uses the current ALL BYPASS state when the caller does not give one.
            return MakePeqLine(peqs, hpf, lpf, chartPointNum, this.ALLBypass);
        }

        /// <summary>
        /// 交接表交界(多一个是否allBypass的条件判断,影响tEqParam)
        /// </summary>
        /// <param name="peqs"></param>
        /// <param name="hpf"></param>
        /// <param name="lpf"></param>
        /// <param name="chartPointNum"></param>
        /// <param name="allBypass"></param>
        /// <returns></returns>
        private Tuple<double[], double[]> MakePeqLine(ProPeq[] peqs, ProHlpf hpf, ProHlpf lpf, uint chartPointNum, bool allBypass)
        {
            //peq
            tHlpfParam[] hlps = new tHlpfParam[4];
            // Fixed sizes: eight PEQ bands and four high/low-pass slots.
            tEqParam[] peqlist = new tEqParam[8];
            ResetEQAndHLP(peqs, hpf, lpf, ref hlps, ref peqlist);
            // Always returns two empty arrays, so no curve points are produced yet.
            return Tuple.Create<double[], double[]>(new double[0], new double[0]);
        }

        /// <summary>
        /// 重置滤波器
        /// </summary>
        private void ResetEQAndHLP(ProPeq[] peqs, ProHlpf hpf, ProHlpf lpf, ref tHlpfParam[] hlps, ref tEqParam[] peqlist)
        {
        }

        #endregion

    }
}
