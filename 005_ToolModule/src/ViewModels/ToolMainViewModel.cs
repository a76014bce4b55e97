/*
 * Drives the busy indicators and the address line of the tool's main view. The constructor
 * subscribes to loading and progress-bar events from the event aggregator and starts a repeating
 * address lookup. Dispose must be called to stop both timers and drop those subscriptions. A
 * loading request also starts a three-second timer that turns the indicator off by itself, so the
 * spinner clears after that time unless it is shown again.
 */
using DevOperate;

using TeltaRex;
using TeltaRex.Events;
using System;

namespace ToolModule.ViewModels
{
   public class ToolMainViewModel : Prism.Mvvm.BindableBase, IDisposable
    {
        private readonly Prism.Events.IEventAggregator _eventAggregator;
        public ToolMainViewModel(Prism.Events.IEventAggregator eventAggregator)
        {
            this._eventAggregator = eventAggregator;
            this._eventAggregator.GetEvent<LoadingEvent>().Subscribe(SetLoadingView);
            this._eventAggregator.GetEvent<ProgressBarEvent>().Subscribe(SetProgessBarView);
            timer = new System.Timers.Timer();
            // Fallback for the loading indicator: if no hide request arrives, Timer_Elapsed clears
            // IsLoading after 3000 ms.
            timer.Interval = 3000;//单位ms
            timer.Elapsed += new System.Timers.ElapsedEventHandler(Timer_Elapsed);
            // Reads this machine's addresses into LocationIP on every tick.
            _IPtimer = new System.Timers.Timer();
            _IPtimer.Interval = 3000;
            _IPtimer.Elapsed += new System.Timers.ElapsedEventHandler(IPTimer_Elapsed);
            _IPtimer.Start();

        }

        private void Timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Stopping here makes the timer fire once per SetLoadingView(true) call, even though
            // it would otherwise repeat.
            timer.Stop();
            IsLoading = false;
        }
        private readonly System.Timers.Timer timer;
        private readonly System.Timers.Timer _IPtimer;
        private bool _closed;
        private async void IPTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                // The timer is stopped during the lookup and restarted in finally, so a slow
                // lookup never overlaps the next tick. The next tick comes 3000 ms after this one
                // ends.
                _IPtimer.Stop();
                AppHelper.NetworkInfo info = null;
                AppHelper.NetworkHelper.GetHostIP(ref info);
                var str = "IP: ";
                // Two addresses A and B give "IP: A  B  ", each followed by two spaces. If info is
                // still null here, the foreach throws and LocationIP keeps its old value.
                foreach (var item in info.host_IP)
                {
                    str += item.ToString()+ "  ";
                }
               
                LocationIP = str;
                info = null;
                str = null;
            }
            catch
            {
            }
            finally
            {
                // Dispose sets _closed before stopping the timer, so a tick that is already
                // running when the view closes does not start the timer again.
                if (!_closed)
                    _IPtimer.Start();
            }
         

        }

        /// <summary>
        /// true shows the indicator and starts the fallback timer; false hides it and cancels that
        /// timer.
        /// </summary>
        public void SetLoadingView(bool isShow)
        {
            if (isShow)
            {
                timer.Start();
            }
            else
            {
                timer.Stop();
            }

            IsLoading = isShow;
        }
        /// <summary>
        /// The main view closed (its Unloaded): the timers stop and the event handlers are released.
        /// </summary>
        public void Dispose()
        {
            // Set first so that the finally block of a running IPTimer_Elapsed sees it.
            _closed = true;
            timer.Stop();
            _IPtimer.Stop();
            _eventAggregator.GetEvent<LoadingEvent>().Unsubscribe(SetLoadingView);
            _eventAggregator.GetEvent<ProgressBarEvent>().Unsubscribe(SetProgessBarView);
        }

        /// <summary>
        /// Both values come from one event, so the bar's visibility and its value change together.
        /// </summary>
        public void SetProgessBarView(ProgressBarParam param)
        {
            IsProgressBar = param.IsShow;
            ProgressValue = param.Value;
        }
        private bool _isloading;
        public bool IsLoading
        {
            get { return _isloading; }
            set { SetProperty(ref _isloading, value); }
        }
        private bool _isProgressBar;
        public bool IsProgressBar
        {
            get { return _isProgressBar; }
            set { SetProperty(ref _isProgressBar, value); }
        }
        private int _progressValue;
        /// <summary>
        /// Percent done of the progress bar.
        /// </summary>
        public int ProgressValue
        {
            get { return _progressValue; }
            set { SetProperty(ref _progressValue, value); }
        }
        private string _locationIP;
        public string LocationIP
        {
            get { return _locationIP; }
            set { SetProperty(ref _locationIP, value); }
        }






    }
}
