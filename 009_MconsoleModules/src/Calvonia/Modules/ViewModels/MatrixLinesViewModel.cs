/*
 * Draws one vertical line per input channel of the selected mixer, coloured by whether the
 * matching output is muted, and keeps the lines current from messenger broadcasts. The constructor
 * registers the handlers, then runs VisibleSetting once. VisibleSetting rebuilds MatrixMixList and
 * Lines from the channel list of the current work mode, calling Drawaline per channel. Mute and
 * volume broadcasts recolour existing lines in place through MuteChangeMethod, and a work mode
 * broadcast empties Lines. A bridge broadcast hides or shows the lines of two channels and sets
 * Key. While GetLockState returns true, lines are neither drawn nor recoloured.
 */
using AppHelper;
using DevOperate;
using Calvonia.Modules.Commons;
using Mconsole.Modules.Models.FunctionModule;
using Mconsole.Modules.ViewModels;
using Prism.Commands;
using Mconsole.Modules.Framework;
using Mixer = Calvonia.Modules.Commons.CalvoniaMixer;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Calvonia.Modules.ViewModels
{
    public class MatrixLinesViewModel : FunctionViewModelBase
    {
        /// <summary>
        /// Holds the mixer's MatrixLineKey, a "bridge ..." string while a bridge is set, or null
        /// after one is removed.
        /// </summary>
        public string Key { get; set; }

        public DelegateCommand ClickCommand { get; private set; }

        /// <summary>The panel draws from the selected device's mixer as it opens.</summary>
        public MatrixLinesViewModel()
        {
            ClickCommand = new DelegateCommand(Click);
            CreateData();
            // CreateData reads SelectMixer.Model directly, so the panel needs a selected mixer
            // when it is built.
            VisibleSetting(CalvoniaDevice.SelectMixer);
        }

        /// <summary>The tile the lines stand for on the home screen: it names the matrix panel.</summary>
        private ProcessViewModelBase tile;

        /// <summary>A click on the lines opens the panel they stand for (In_Out_MatrixMixView) as a tile opens its panel.</summary>
        private void Click()
        {
            // Built on the first click and reused after that, so it keeps the node code and
            // channel type that were active then.
            tile ??= new ProcessViewModelBase { PanelName = "In_Out_MatrixMixView", Code = ActivatedNodeCode, ChannelType = ActivatedChannelType };
            // MsgViewPop, with the tile as its parameter, asks the framework to open the named
            // panel.
            MessageEvents.EventPublish(new MessageEventArgs { Message = new[] { ConstMessage.MsgViewPop }, Param = tile });
        }

        public ObservableCollection<MatrixLinesModel> Lines { get; set; }
        /// <summary>
        /// One entry per drawn channel, holding its channel string, mute flag and visibility; each
        /// VisibleSetting call rebuilds it.
        /// </summary>
        public List<ProMixer> MatrixMixList { get; set; }

        /// <summary>
        /// Fixed name-to-mode table, passed to every line as its WorkMode.
        /// </summary>
        public Dictionary<string,ProWorkMode> WorkMode { get; set; } = new Dictionary<string, ProWorkMode > { { "Local", ProWorkMode.Local }, { "Log", ProWorkMode.Log }, { "Dlog", ProWorkMode.Dlog }, { "DC820", ProWorkMode.DC820 } };

        public override void CreateData()
        {
            // Each broadcast key is registered against this instance and calls one method below.
            Messenger.Default.Register<WorkMode>(this, CalvoniaDevice.BroadcastWorkMode, WorkModeChanged);
            Messenger.Default.Register<Mixer>(this ,CalvoniaDevice.BroadcastLibrarySelectByModel, VisibleSetting);
            Messenger.Default.Register<string[], bool>(this, CalvoniaDevice.BroadcastBridgeLine, SetBridgeLine);
            Key = CalvoniaDevice.SelectMixer.Model.MatrixLineKey;
            Messenger.Default.Register<Mixer>(this, CalvoniaDevice.BroadcastVisibleMuteChange, MuteChangeMethod);
            // Volume changes run the same recolouring as mute changes.
            Messenger.Default.Register<Mixer>(this, CalvoniaDevice.BroadcastVisibleVolustChange, MuteChangeMethod);
        }

        private void WorkModeChanged(WorkMode work)
        {
            // Only empties the lines; the next library selection broadcast draws them again.
            if(Lines != null) Lines.Clear();
            RaisePropertyChanged("Lines");
        }

        private void VisibleSetting(Mixer value)
        {
            if (value != null)
            {
                ChansData DB_ChansData = CalvoniaDevice.ChansDatas.Find(d => d.Type == "Main");
                ChansData LocalChansData = CalvoniaDevice.ChansDatas.Find(d => d.Type == "Log");
                MatrixMixList = new List<ProMixer>();
                int Linecount = 0;
                List<string> Channels = new List<string>();

                int workMode = value.Model.WorkMode;
                // Work mode 2 takes the inputs of the "Log" channel data, and any other mode takes
                // those of "Main"; both entries are expected in ChansDatas.
                if(workMode != 2)Channels = DB_ChansData.Ins;
                else Channels = LocalChansData.Ins;
                Linecount = Channels.Count;
                // Each line gets an equal share of the display width. With DispalyerWidth 815 and
                // 8 channels, (815 - 15) / 8 - 4 gives 96.
                double width = ((CalvoniaDevice.SelectMixer.Model.Component.DispalyerWidth - 15) / Linecount) - 4;
                
                for (int i = 0; i < Linecount; i++)
                {
                    if (value.Model.Out[i] != null)
                    {
                        // muteBt is true when Out[i] has no "I2" attribute numbered i + 1, so a
                        // missing attribute means muted.
                        bool muteBt = value.Model.Out[i].Atts.Find(d => d.Code == "I2" && d.No == i + 1) == null ? true : false;
                        MatrixMixList.Add(new ProMixer
                        {
                            Mute = muteBt,
                            Channel = Channels[i],
                            IsVisible = value.Model.Out[i].IsVisible
                        });
                    }
                }
                // Key is reset to the stored key before bridge handling can overwrite it.
                Key = value.Model.MatrixLineKey;
                RaisePropertyChanged("Key");
                if (Lines != null)
                {
                    // A line titled "bridge" is carried over by clearing the list and passing its
                    // split title to SetBridgeLine; otherwise the list is simply emptied.
                    if(Lines.Where(p => p.Title == "bridge").FirstOrDefault() != null)
                    {
                        string[] bridgeLine = Lines.Where(p => p.Title == "bridge").FirstOrDefault().Title.Split(' ');
                        Lines.Clear();
                        SetBridgeLine(bridgeLine,true);
                    }
                    else Lines.Clear();
                }
                if (Lines == null) Lines = new ObservableCollection<MatrixLinesModel>();
               
                foreach (var mix in MatrixMixList)
                {
                    
                    // Drawaline can return null when the lines are locked or no input routes the
                    // channel, and that null is skipped.
                    var line = Drawaline(mix.Channel, width);
                    if (line != null) Lines.Add(line);
                    
                }
                RaisePropertyChanged("Lines");

            }
        }

        /// <summary>
        /// chans[1] and chans[2] name the two bridged channels, and chans[0] is not matched against
        /// lines. With value true and no bridge line present, chans {x, "3", "4"} sets Key to
        /// "bridge 3 4", hides lines "3" and "4" and passes chans to SelectBridgeLine. With value
        /// false, lines named in the bridge line's title are shown again, Key becomes null and
        /// SelectBridgeLine(null, false) is called.
        /// </summary>
        private void SetBridgeLine(string[] chans,bool value)
        {
            if(value == true)
            {
                if (Lines != null)
                {
                    if (Lines.Where(p => p.Title == "bridge").FirstOrDefault() != null)
                    {
                        // Replacing an existing bridge takes these steps in order: clear the old
                        // selection, show its lines again, send the selection again, swap the
                        // second name for chans[1], then hide those lines.
                        CalvoniaDevice.SelectBridgeLine(null, false);
                        string[] bridgeLine = Lines.Where(p => p.Title == "bridge").FirstOrDefault().Title.Split(' ');
                        Key = "bridge " + chans[1];
                        foreach (var bridgeline in bridgeLine)
                        {
                            // Lines titled "bridge" are excluded, so only ordinary channel lines
                            // change visibility.
                            if(Lines.Where(p => p.MixChaage == bridgeline && p.Title != "bridge").FirstOrDefault() != null)
                            {
                                Lines.Where(p => p.MixChaage == bridgeline && p.Title != "bridge").FirstOrDefault().IsVisible = true;
                            }
                           
                        }
                        CalvoniaDevice.SelectBridgeLine(bridgeLine, true);
                        bridgeLine[1] = chans[1];
                        foreach (var bridgeline in bridgeLine)
                        {
                            if (Lines.Where(p => p.MixChaage == bridgeline && p.Title != "bridge").FirstOrDefault() != null)
                            {
                                Lines.Where(p => p.MixChaage == bridgeline && p.Title != "bridge").FirstOrDefault().IsVisible = false;
                            }
                        }
                    }
                    else
                    {
                        Key = "bridge " + chans[1] + " " + chans[2];
                        if (Lines.Where(p => p.MixChaage == chans[1] && p.Title != "bridge").FirstOrDefault() != null)
                        {
                            Lines.Where(p => p.MixChaage == chans[1] && p.Title != "bridge").FirstOrDefault().IsVisible = false;
                        }
                        if (Lines.Where(p => p.MixChaage == chans[2] && p.Title != "bridge").FirstOrDefault() != null)
                        {
                            Lines.Where(p => p.MixChaage == chans[2] && p.Title != "bridge").FirstOrDefault().IsVisible = false;
                        }
                        CalvoniaDevice.SelectBridgeLine(chans, true);
                    }
                }
            }
            else
            {
                if(Lines != null)
                {
                    if (Lines.Where(p => p.Title == "bridge").FirstOrDefault() != null)
                    {
                        string[] bridgeLine = Lines.Where(p => p.Title == "bridge").FirstOrDefault().Title.Split(' ');
                        Key = null;
                        foreach (var bridgeline in bridgeLine)
                        {
                            if (Lines.Where(p => p.MixChaage == bridgeline && p.Title != "bridge").FirstOrDefault() != null)
                            {
                                Lines.Where(p => p.MixChaage == bridgeline && p.Title != "bridge").FirstOrDefault().IsVisible = true;
                            }
                        }
                        CalvoniaDevice.SelectBridgeLine(null, false);
                        
                    }
                }
                
            }
            // Both are raised on every path, even when Lines is null and nothing changed.
            RaisePropertyChanged("Key");
            RaisePropertyChanged("Lines");

        }

        /// <summary>
        /// Recolours lines in place without rebuilding them, so positions and visibility stay as
        /// they are.
        /// </summary>
        private void MuteChangeMethod(Mixer value)
        {
            if(value != null)
            {
                List<string> Channels = new List<string>();
                ChansData DB_ChansData = CalvoniaDevice.ChansDatas.Find(d => d.Type == "Main");
                ChansData LocalChansData = CalvoniaDevice.ChansDatas.Find(d => d.Type == "Log");

                int workMode = value.Model.WorkMode;
                if (workMode != 2) Channels = DB_ChansData.Ins;
                else Channels = LocalChansData.Ins;

                foreach (var Channel in Channels)
                {
                    // Checked for each channel; while locked, no line changes.
                    if (GetLockState() == false)
                    {
                        // Channel "2" reads Out[1] and looks for an "I2" attribute numbered 2. If
                        // none is found the channel is muted: white line with "Mute" as title and
                        // info. Unmuted lines are blue with empty text.
                        bool muteBt = value.Model.Out[StringToIntMethod(Channel) - 1].Atts.Find(d => d.Code == "I2" && d.No == StringToIntMethod(Channel)) == null ? true : false;
                        // With no inputs, the mute state alone decides the colour.
                        if (value.Model.NumInput == 0)
                        {
                            if (Lines.Where(p => p.MixChaage == Channel).FirstOrDefault() != null)
                            {
                                Lines.Where(p => p.MixChaage == Channel).FirstOrDefault().Color = muteBt == true ? "#FFFFFF" : "#00adef";
                                Lines.Where(p => p.MixChaage == Channel).FirstOrDefault().Title = muteBt == true ? "Mute" : "";
                                Lines.Where(p => p.MixChaage == Channel).FirstOrDefault().Info = muteBt == true ? "Mute" : "";
                            }
                        }
                        else
                        {
                            bool enter = false;
                            // Inputs are walked until one routes this channel. List.Find returns 0
                            // when the number is absent, so any non-zero match counts as a route.
                            foreach (var _in in value.Model.In)
                            {
                                if (!enter)
                                {
                                    if (_in.Out.Find(d => d == StringToIntMethod(Channel)) != '\0')
                                    {
                                        enter = true;
                                        if (Lines.Where(p => p.MixChaage == Channel).FirstOrDefault() != null)
                                        {
                                            Lines.Where(p => p.MixChaage == Channel).FirstOrDefault().Color = muteBt == true ? "#FFFFFF" : "#00adef";
                                            Lines.Where(p => p.MixChaage == Channel).FirstOrDefault().Title = muteBt == true ? "Mute" : "";
                                            Lines.Where(p => p.MixChaage == Channel).FirstOrDefault().Info = muteBt == true ? "Mute" : "";
                                        }
                                    }
                                    else
                                    {
                                        // An input that does not route the channel resets the line
                                        // to blue with no title, and a later input may still set
                                        // the mute colours; Info is left as it was.
                                        if (Lines.Where(p => p.MixChaage == Channel).FirstOrDefault() != null)
                                        {
                                            Lines.Where(p => p.MixChaage == Channel).FirstOrDefault().Color = "#00adef";
                                            Lines.Where(p => p.MixChaage == Channel).FirstOrDefault().Title = "";
                                        }
                                    }
                                }
                            }
                        }
                    }

                }
                
                RaisePropertyChanged("Lines");
            }
        }
        /// <summary>
        /// Returns a vertical line from y 120 to 380 at x = channel number × (width + 5); channel
        /// "3" with width 96 sits at 303. It returns null while locked, or when NumInput is
        /// non-zero and In has no entries to iterate.
        /// </summary>
        private MatrixLinesModel Drawaline(string Channel,double width,bool isBridge = false)
        {
            if(GetLockState() == false)
            {
                // Same mute rule as MuteChangeMethod: no "I2" attribute with the channel's number
                // on Out[channel - 1] means muted.
                bool muteBt = CalvoniaDevice.SelectMixer.Model.Out[StringToIntMethod(Channel) - 1].Atts.Find(d => d.Code == "I2" && d.No == StringToIntMethod(Channel)) == null ? true : false;
                bool muted = false;
                if (CalvoniaDevice.SelectMixer.Model.NumInput == 0)
                {
                    return new MatrixLinesModel
                    {
                        X1 = ((StringToIntMethod(Channel)) * (width + 5)),
                        X2 = ((StringToIntMethod(Channel)) * (width + 5)),
                        Y1 = 120,
                        Y2 = 380,
                        Width = width,
                        Color = muteBt == true ? "#FFFFFF" : "#00adef",
                        Title = muteBt == true ? "Mute" : "",
                        TITLEColor = muteBt == true ? "#00adef" : "#FFFFFF",
                        Info = muteBt == true ? "Mute" : "",
                        MixChaage = Channel,
                        IsVisible =true,
                        WorkMode = WorkMode

                    };
                }
                else
                {
                    // Every input is checked for a route to this channel on the first pass, because
                    // every branch inside returns.
                    foreach (var _in in CalvoniaDevice.SelectMixer.Model.In)
                    {
                        if (!muted)
                        {

                            // If any input routes the channel, the line gets the mute colours.
                            // Otherwise an isBridge call gets the grey "bridge" line and a plain
                            // call gets an unmuted blue line.
                            if (CalvoniaDevice.SelectMixer.Model.In.Any(i => i.Out.Find(d => d == StringToIntMethod(Channel)) != '\0'))
                            {
                                muted = muteBt;

                                return new MatrixLinesModel
                                {
                                    X1 = ((StringToIntMethod(Channel)) * (width + 5)),
                                    X2 = ((StringToIntMethod(Channel)) * (width + 5)),
                                    Y1 = 120,
                                    Y2 = 380,
                                    Width = width,
                                    Color = muted == true ? "#FFFFFF" : "#00adef",
                                    Title = muted == true ? "Mute" : "",
                                    TITLEColor = muted == true ? "#00adef" : "#FFFFFF",
                                    Info = muted == true ? "Mute" : "",
                                    MixChaage = Channel,
                                    IsVisible = true,
                                    WorkMode = WorkMode
                                };
                            }

                            else
                            {
                                if (isBridge)
                                {
                                    return new MatrixLinesModel
                                    {
                                        X1 = ((StringToIntMethod(Channel)) * (width + 5)),
                                        X2 = ((StringToIntMethod(Channel)) * (width + 5)),
                                        Y1 = 120,
                                        Y2 = 380,
                                        Width = width,
                                        Color = "#647d85",
                                        Title = "bridge",
                                        TITLEColor = "#00adef",
                                        MixChaage = Channel,
                                        IsVisible = true,
                                        WorkMode = WorkMode
                                    };
                                }
                                else
                                {
                                    return new MatrixLinesModel
                                    {
                                        X1 = ((StringToIntMethod(Channel)) * (width + 5)),
                                        X2 = ((StringToIntMethod(Channel)) * (width + 5)),
                                        Y1 = 120,
                                        Y2 = 380,
                                        Width = width,
                                        Color = "#00adef",
                                        Title = "",
                                        TITLEColor = "#FFFFFF",
                                        MixChaage = Channel,
                                        IsVisible = true,
                                        WorkMode = WorkMode
                                    };
                                }
                            }
                        }
                        
                    }
                }
            }
           
            return null;
        }
        private int StringToIntMethod(string str)
        {
            // Convert.ToInt32 returns 0 for null and throws FormatException for text that is not a
            // number.
            return Convert.ToInt32(str);
        }

        private bool GetLockState()
        {
            // True means locked. No mixer, a mixer ID missing from Mixer_OutAttributeNameDic, or
            // no "MatrixLines" state all count as locked; otherwise the stored State decides.
            if (CalvoniaDevice.SelectMixer == null) return true;
            ParamModel lineParamModel = null;
            if (CalvoniaDevice.DataControl.Mixer_OutAttributeNameDic.Keys.Contains(CalvoniaDevice.SelectMixer.Model.ID))
            {
                lineParamModel = CalvoniaDevice.SelectMixer.IsCheckState("MatrixLines");
            }
            return lineParamModel == null ? true : lineParamModel.State;
        }
    }
}
