/*
 * Draws one vertical line per output of the selected mixer for the mask view, coloured from that
 * output's mixing state bytes. The constructor registers for library selection broadcasts and
 * draws once, and each broadcast rebuilds Lines from scratch. Mask_ChangedEvent handles outputs
 * whose first two bytes are both '0' and passes the others to Drawaline. Drawaline counts active
 * input bytes to pick the colour and reads line visibility from DataControl. Click opens the mask
 * panel these lines stand for.
 */
using AppHelper;
using DevOperate;
using Calvonia.Modules.Commons;
using Mconsole.Modules.Models.FunctionModule;
using Mconsole.Modules.ViewModels;
using Prism.Commands;
using Mconsole.Modules.Framework;
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace Calvonia.Modules.ViewModels
{
    public class MatrixMaskLinesViewModel : FunctionViewModelBase
    {
        /// <summary>
        /// Set from the mixer mask attribute's Channel when one exists; otherwise it keeps its
        /// earlier value.
        /// </summary>
        public string Key { get; set; }

        public DelegateCommand ClickCommand { get; private set; }

        /// <summary>The panel draws from the selected device's mixer as it opens.</summary>
        public MatrixMaskLinesViewModel()
        {
            ClickCommand = new DelegateCommand(Click);
            CreateData();
            Mask_ChangedEvent(null);
        }

        /// <summary>The tile the lines stand for on the home screen: it names the mask panel.</summary>
        private ProcessViewModelBase tile;

        /// <summary>A click on the lines opens the panel they stand for (MixerMaskView) as a tile opens its panel.</summary>
        private void Click()
        {
            tile ??= new ProcessViewModelBase { PanelName = "MixerMaskView", Code = ActivatedNodeCode, ChannelType = ActivatedChannelType };
            MessageEvents.EventPublish(new MessageEventArgs { Message = new[] { ConstMessage.MsgViewPop }, Param = tile });
        }

        public ObservableCollection<MatrixLinesModel> Lines { get; set; }
        public override void CreateData()
        {
            Messenger.Default.Register<string>(this, CalvoniaDevice.BroadcastLibrarySelectByID, Mask_ChangedEvent);
        }

        private void Mask_ChangedEvent(string Channel)
        {
            if (CalvoniaDevice.SelectMixer != null)
            {
                ChansData chansData = ChanModel.GetSelectChanData(CalvoniaDevice.SelectMixer, false);
                // Lines are counted by OutNum, one per output channel.
                int OutNums = CalvoniaDevice.SelectMixer.Model.OutNum;
                ProMixer _Line;
                if (CalvoniaDevice.DataControl.GetMixerMask_Attribute(CalvoniaDevice.SelectMixer.Model.ID) != null)
                {
                    _Line = CalvoniaDevice.DataControl.GetMixerMask_Attribute(CalvoniaDevice.SelectMixer.Model.ID);
                    Key = _Line.Channel;
                }

                double width = ((CalvoniaDevice.SelectMixer.Model.Component.DispalyerWidth - 15) / OutNums) - 4;
                if (Lines == null) Lines = new ObservableCollection<MatrixLinesModel>();
                // The list is cleared, not replaced, so a bound view keeps the same collection.
                Lines.Clear();
                for (int outindex = 0; outindex < OutNums; outindex++)
                {
                    // Each returned array must hold at least InNum bytes, because Drawaline reads
                    // that many.
                    byte[] bytes = CalvoniaDevice.DataControl.GetMixingState(CalvoniaDevice.SelectMixer.Model.ID, outindex);
                    // 48 is the character code of '0', the value Drawaline treats as inactive.
                    // When both leading bytes are '0', the white "Mute" line is drawn here at x =
                    // (outindex + 1) × (width + 5).
                    if (bytes[0] == 48 && bytes[1] == 48)
                    {
                        Lines.Add(new MatrixLinesModel
                        {
                            X1 = ((outindex + 1) * (width + 5)),
                            X2 = ((outindex + 1) * (width + 5)),
                            Y1 = 120,
                            Y2 = 380,
                            Width = width,
                            Color = "#FFFFFF",
                            Title = "Mute",
                            TITLEColor = "#00adef",
                            Info = "Mute",
                            MixChaage = chansData.Outs[outindex],
                            IsVisible = true
                        });
                    }
                    else
                    {
                        Drawaline(bytes, outindex);
                    }

                }
                RaisePropertyChanged("Lines");
            }

        }

        /// <summary>
        /// Bytes other than '0' and '.' count as active inputs. No active bytes give a blue line
        /// with no title, exactly one gives a white "Mute" line, and two or more give blue with no
        /// title. For example, "0.10" has one active byte, so the line is muted, while "1100" has
        /// two, so it is blue. The grey "bridge" default remains only when InNum is 0.
        /// </summary>
        private void Drawaline(byte[] bytes, int Outindex)
        {
            if (CalvoniaDevice.SelectMixer == null) return;

            ChansData chansData = ChanModel.GetSelectChanData(CalvoniaDevice.SelectMixer, false);
            string color = "#647d85", title = "bridge", TITLEColor = "#00adef";
            // This width divides by OutNum, as the caller does, so the two are equal.
            double width = ((CalvoniaDevice.SelectMixer.Model.Component.DispalyerWidth - 15)/ CalvoniaDevice.SelectMixer.Model.OutNum) - 4;
            int count = 0;
            for (int inindex = 0; inindex < CalvoniaDevice.SelectMixer.Model.InNum; inindex++)
            {
                if (bytes[inindex] != (byte)'0' && bytes[inindex] != (byte)'.')
                {
                    count++;
                    if (count > 1)
                    {
                        color = "#00adef";
                        title = "";
                        TITLEColor = "#FFFFFF";
                    }
                    else
                    {
                        color = "#FFFFFF";
                        title = "Mute";
                        TITLEColor = "#00adef";
                    }
                }
                else
                {
                    if (count == 0)
                    {
                        color = "#00adef";
                        title = "";
                        TITLEColor = "#FFFFFF";
                    }
                }

            }
            Lines.Add(new MatrixLinesModel
            {
                X1 = ((Outindex + 1) * (width + 5)),
                X2 = ((Outindex + 1) * (width + 5)),
                Y1 = 120,
                Y2 = 380,
                Width = width,
                Color = color,
                Title = title,
                TITLEColor = TITLEColor,
                MixChaage = chansData.Outs[Outindex],
                IsVisible = CalvoniaDevice.DataControl.GetMatteLineState(CalvoniaDevice.SelectMixer.Model.ID, Outindex),
            });
        }

        /// <summary>
        /// Same lock rule as MatrixLinesViewModel but without a null check, so a mixer must be
        /// selected.
        /// </summary>
        private bool GetLockState()
        {
            ParamModel lineParamModel = null;
            if (CalvoniaDevice.DataControl.Mixer_OutAttributeNameDic.Keys.Contains(CalvoniaDevice.SelectMixer.Model.ID))
            {
                lineParamModel = CalvoniaDevice.SelectMixer.IsCheckState("MatrixLines");
            }
            return lineParamModel == null ? true : lineParamModel.State;
        }
    }
}
