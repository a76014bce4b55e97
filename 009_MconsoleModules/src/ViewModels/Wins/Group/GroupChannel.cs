/*
 * Holds one channel's processing settings (gain, delay, meter, PEQ bands, high- and low-pass, EQ
 * bypass, chart data and work mode) as bindable properties, keyed by the guid passed at
 * construction. Chart redraws are debounced. Public MakeVisableLine(key) marks an update as
 * pending and restarts a 350 ms DispatcherTimer. A burst of requests therefore ends in a single
 * tick, which runs the private chart update once and stops the timer. Initialize skips the
 * debounce and draws at once.
 */
using Mconsole.Modules.Models.EQ;
using Prism.Mvvm;
using System;
using System.Windows.Threading;

namespace Mconsole.Modules.ViewModels.Wins.Group
{
    public class GroupChannel : BindableBase, IDisposable
    {
        private DispatcherTimer _debounceTimer;
        private bool _isPendingUpdate;
        private int _channelNo;
        private string _channel;
        private DevOperate.ProGain _gain;
        private DevOperate.ProDelay _delay;
        private DevOperate.ProVu _vu;
        private DevOperate.ProPeq[] _peqs;
        private DevOperate.ProHlpf _hpf;
        private DevOperate.ProHlpf _lpf;
        private DevOperate.ProBypass _eqBypass;
        private EQChartModel _lineData;
        private DevOperate.WorkModeModel _workModeJob;
        private string _guid;
        public GroupChannel(string guid)
        {
            _guid = guid;

            // 初始化 防抖定时器
            _debounceTimer = new DispatcherTimer();
            // Each request restarts the countdown, so the redraw comes 350 ms after the last one:
            // requests at 0, 200 and 400 ms give a single update near 750 ms.
            _debounceTimer.Interval = TimeSpan.FromMilliseconds(350); // 防抖间隔

            // The parameterless DispatcherTimer binds to the current thread's dispatcher, so the
            // tick, and with it the chart update, runs on the thread that built this channel.
            _debounceTimer.Tick += OnDebounceTimerTick;
        }

        private void OnDebounceTimerTick(object sender, EventArgs e)
        {
            // A tick with nothing pending does no update and only stops the timer.
            if (_isPendingUpdate)
            {
                // 触发图表更新逻辑
                MakeVisableLine();
                _isPendingUpdate = false;
            }

            // 停止定时器，避免重复执行
            _debounceTimer.Stop();
        }

        public int ChannelNo { get => _channelNo; set => SetProperty(ref _channelNo, value); }
        public string Channel { get => _channel; set => SetProperty(ref _channel, value); }
        public DevOperate.ProGain Gain { get => _gain; set => SetProperty(ref _gain, value); }
        public DevOperate.ProDelay Delay { get => _delay; set => SetProperty(ref _delay, value); }
        public DevOperate.ProVu VU { get => _vu; set => SetProperty(ref _vu, value); }
        public DevOperate.ProPeq[] Peqs { get => _peqs; set => SetProperty(ref _peqs, value); }
        public DevOperate.ProHlpf Hpf { get => _hpf; set => SetProperty(ref _hpf, value); }
        public DevOperate.ProHlpf Lpf { get => _lpf; set => SetProperty(ref _lpf, value); }
        public DevOperate.ProBypass EqBypass { get => _eqBypass; set => SetProperty(ref _eqBypass, value); }
        public EQChartModel LineData { get => _lineData; set => SetProperty(ref _lineData, value); }
        public DevOperate.WorkModeModel WorkModeJob { get => _workModeJob; set => SetProperty(ref _workModeJob, value); }
        /// <summary>
        /// Read-only: the guid is fixed by the constructor.
        /// </summary>
        public string _Guid => _guid;

        private uint _chartPointNum;
        public uint ChartPointNum { get => _chartPointNum; set => SetProperty(ref _chartPointNum, value); }

        private string _changKey;
        public string ChangeKey
        {
            get { return _changKey; }
            set { SetProperty(ref _changKey, value); }
        }
        public void Initialize()
        {
            // Runs the update directly, not through the timer, and only once Channel has been set.
            if (this.Channel != null)
                this.MakeVisableLine();
        }

        // 暴露给外部的方法：请求图表更新
        public void MakeVisableLine(string key)
        {
            // 采用防抖机制，防止频繁重绘图表
            this.RequestUpdate();
        }

        // 请求更新图表（防抖逻辑）
        private void RequestUpdate()
        {
            this._isPendingUpdate = true;

            // 重置防抖定时器
            _debounceTimer.Stop();
            // Stop followed by Start resets the interval even if the timer was already running.
            _debounceTimer.Start();
        }
        // 图表更新逻辑
        private void MakeVisableLine()
        {
        }


        /// <summary>
        /// 资源释放
        /// </summary>
        public void Dispose()
        {

            // 停止防抖定时器
            _debounceTimer.Stop();

            _debounceTimer.Stop();
            _debounceTimer.Tick -= OnDebounceTimerTick;
            // Once disposed, the timer field is null, so no further update may be requested.
            _debounceTimer = null;
            // 释放资源
            _isPendingUpdate = false;
        }
    }

}
