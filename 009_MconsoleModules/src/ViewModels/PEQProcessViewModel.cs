using Mconsole.Commom.Helper;
using Mconsole.Modules.Models.EQ;
using DevOperate;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using static AppHelper.Algorithm.EQAlgorithm;

namespace Mconsole.Modules.ViewModels
{
    /// <summary>
    /// View model for the PEQ tile: the device's PEQ, high/low pass and EQ bypass lists of its
    /// channel type, and the chart data of its channel.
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
                    if (Bypass.Bypass?.GetBypassToBool() == true)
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
                _ALLBypass = value;
            }
        }
        #endregion

        public override void CreateData()
        {
            base.CreateData();
            GetPeqList();
            GetBypass();
            // The curve data of this channel: its PEQ bands and high/low pass, drawn in as many
            // points as the PEQ panel's chart.
            ProPeq[] peqs = ChannelBlock(PeqList);
            this.LineData = new EQChartModel { Channel = Channel, Peqs = peqs == null ? null : new ObservableCollection<ProPeq>(peqs), Hpf = ChannelBlock(HpfList), Lpf = ChannelBlock(LpfList) };
            this.ChartPointNum = 200;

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
            // The EQ bypass switch of this channel; a missing entry reads not bypassed.
            Bypass = ChannelBlock(EqAllBypasslist);
            return Bypass?.Bypass?.GetBypassToBool() ?? false;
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
            // The device's lists of the tile's channel type, keyed by channel.
            PeqList = CurMess?.Get_PEQ_For_Type(ChannelType);
            HpfList = CurMess?.Get_Hpf_For_Type(ChannelType);
            LpfList = CurMess?.Get_Lpf_For_Type(ChannelType);
            EqAllBypasslist = CurMess?.Get_EQ_Bypass_For_Type(ChannelType);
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
            // Frequencies and amplitudes at the 48 kHz rate the EQ charts draw at.
            return PeqLineHelper.MakePeqLine(peqs, hpf, lpf, 48000, chartPointNum, allBypass);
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
