/*
 * Per-channel view model for a gain strip. It holds the channel's gain, limits, VU level, delay,
 * PEQ bypass, PEQ bands and name as bindable values, plus four button flags and a selection flag.
 * OnContextMenuOpened refreshes the link group name and the gain limits from the shared
 * dictionaries, keyed by the channel string. Button clicks are routed to overridable handlers, and
 * group clicks are passed on with the channel through GroupClickAction.
 */
using Calvonia.Modules.Models.FunctionModule;
using DevOperate;
using Mconsole.Commom;
using Mconsole.Commom.MVVM;
using Mconsole.Modules.Models.FunctionModule;
using Prism.Commands;
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace Mconsole.Modules.ViewModels.FunctionModule
{
    public class GainViewModelBase : ViewModelBase
    {
        private ObservableCollection<ChannelFunctionModel> _channelFunction;

        public ObservableCollection<ChannelFunctionModel> ChannelFunctionList
        {
            get { return _channelFunction; }
            set { this.SetProperty(ref _channelFunction, value); }
        }

        private bool _lock;

        public bool Lock
        {
            get { return _lock; }
            set { this.SetProperty(ref _lock, value); }
        }


        /// <summary>
        /// Serves as the lookup key for group membership and stored limits, so it must be set
        /// before OnContextMenuOpened runs.
        /// </summary>
        public string channel { get; set; }

        private ProGain _gainValue;

        public ProGain GainValue
        {
            get { return _gainValue; }
            set { this.SetProperty(ref _gainValue, value); }
        }

        /// <summary>
        /// A plain property with no change notification, so a binding does not see it update after
        /// the menu opens.
        /// </summary>
        public string LinkGroupName { get; set; }

        /// <summary>
        /// Defaults of 12 and -80 stay in use until a stored limit entry for the channel is loaded.
        /// </summary>
        private float _maxgainlimit = 12;

        public float MaxGainLimit
        {
            get { return _maxgainlimit; }
            set { this.SetProperty(ref _maxgainlimit, value); }
        }

        private float _mingainlimit = -80;

        public float MinGainLimit
        {
            get { return _mingainlimit; }
            set { this.SetProperty(ref _mingainlimit, value); }
        }

        private ProGainLimit _gainLimit;

        public ProGainLimit GainLimit
        {
            get { return _gainLimit; }
            set { this.SetProperty(ref _gainLimit, value); }
        }

        public void OnContextMenuOpened()
        {
            // Each group whose channel list contains this channel overwrites the name, so the last
            // match in enumeration order wins. With no match, the previous name is kept.
            foreach (var item in Dictionaries.curGroupAPChannel.Values)
            {
                if (item.Contains(channel))
                {
                    // Finds the key by reference equality of the list; when two keys share one
                    // list instance, the first such key is returned.
                    LinkGroupName = Dictionaries.curGroupAPChannel.Keys.First(x => Dictionaries.curGroupAPChannel[x] == item);
                }
            }
            // Without a stored limit entry the previous limits are kept, and the reads throw
            // if the entry holds no Limit.
            if (Dictionaries.curProGainLimit.ContainsKey(channel))
            {
                MaxGainLimit = Dictionaries.curProGainLimit[channel].Limit.MaxGainLimit;
                MinGainLimit = Dictionaries.curProGainLimit[channel].Limit.MinGainLimit;
                // The whole entry is kept as well, so bindings to GainLimit see the same object
                // whose bounds were just copied.
                GainLimit = Dictionaries.curProGainLimit[channel];
            }
        }

        private ProChanel_Name_Set _chanel_Name;

        public ProChanel_Name_Set Chanel_Name
        {
            get { return _chanel_Name; }
            set { this.SetProperty(ref _chanel_Name, value); }
        }

        private ProVu _proVuValue;

        public ProVu ProVuValue
        {
            get { return _proVuValue; }
            set { this.SetProperty(ref _proVuValue, value); }
        }

        private ProDelay _delayBypass;

        public ProDelay DelayBypass
        {
            get { return _delayBypass; }
            set { this.SetProperty(ref _delayBypass, value); }
        }

        private ProBypass _PEQBypass;

        public ProBypass PEQByPass
        {
            get { return _PEQBypass; }
            set { this.SetProperty(ref _PEQBypass, value); }
        }


        public ProPeq[] Peqs { get; set; }

        private bool _isSelected;

        public bool IsSelected
        {
            get { return _isSelected; }
            set { this.SetProperty(ref _isSelected, value); }
        }


        private double _VU;

        public double VU
        {
            get { return _VU; }
            set { this.SetProperty(ref _VU, value); }
        }

        private bool _btnSelected0;

        public bool BtnSelected0
        {
            get { return _btnSelected0; }
            set
            {
                this.SetProperty(ref _btnSelected0, value);
            }
        }

        private bool _btnSelected1;

        public bool BtnSelected1
        {
            get { return _btnSelected1; }
            set
            {
                this.SetProperty(ref _btnSelected1, value);
            }
        }

        private bool _btnSelected2;

        public bool BtnSelected2
        {
            get { return _btnSelected2; }
            set
            {
                this.SetProperty(ref _btnSelected2, value);
            }
        }

        private bool _btnSelected3;

        public bool BtnSelected3
        {
            get { return _btnSelected3; }
            set
            {
                this.SetProperty(ref _btnSelected3, value);

            }
        }

        private DelegateCommand<ChannelFunction> _functionCommand;

        public DelegateCommand<ChannelFunction> FunctionCommand
        {
            // Created on first access and reused after that, so every binding gets the same
            // command instance.
            get { return _functionCommand ?? (_functionCommand = new DelegateCommand<ChannelFunction>(Function_Click)); }
        }

        private DelegateCommand<string> _groupCommand;

        public DelegateCommand<string> GroupCommand
        {
            get { return _groupCommand ?? (_groupCommand = new DelegateCommand<string>(Group_Click)); }
        }

        public event System.Action<GainViewModelBase> SelectedEvent;

        /// <summary>
        /// Empty here; derived strips override it to act on the chosen channel function.
        /// </summary>
        public virtual void Function_Click(ChannelFunction parameter)
        {

        }

        //开启组的编辑
        public System.Action<int, string> GroupClickAction { get; set; }

        /// <summary>
        /// A parameter that is not an integer, or an unset GroupClickAction, makes the click do
        /// nothing; the index range is not checked here.
        /// </summary>
        public virtual void Group_Click(string parameter)
        {
            // The parameter is the group's index (0 to 3); the group is opened for this channel.
            if (int.TryParse(parameter, out int index))
                GroupClickAction?.Invoke(index, channel);
        }

    }
}
