/*
 * Backs a mask grid for the selected mixer: input and output name lists, mask buttons with On/Off
 * states, and a grid width taken from stored attributes. ResetButton rebuilds all of them; it runs
 * at construction, on Reset and on every library selection broadcast. Clicking a mask button flips
 * its state and writes it to DataControl. Clear clears the stored mask and only notifies the view.
 * The static GetBtnType reports whether one input-to-output crosspoint is on.
 */
using AppHelper;
using DevOperate;
using Calvonia.Modules.Commons;
using Mconsole.Modules.Models.FunctionModule;
using Mconsole.Modules.ViewModels;
using Prism.Commands;
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace Calvonia.Modules.ViewModels
{
    public partial class MixerMaskViewModel : FunctionViewModelBase
    {

        public ObservableCollection<ProChanel_Name_Set> InNameList { get; set; }
        public ObservableCollection<ProChanel_Name_Set> OutNameList { get; set; }
        public ObservableCollection<MixerMaskModel> MixerList { get; set; }

        /// <summary>
        /// Derived from the stored "MaskGrid" width, or 12 when none is stored.
        /// </summary>
        public int GridWidth { get; set; }

        /// <summary>
        /// MaxClick toggles it, and closing forces it back to true.
        /// </summary>
        public bool IsMax { get; set; } = true;

        public DelegateCommand ResetCommand { get; private set; }
        public DelegateCommand ClearCommand { get; private set; }

        public DelegateCommand<MixerMaskModel> MuteCommand { get; private set; }

        /// <summary>The panel opens on the selected device's mixer and follows the device selection.</summary>
        public MixerMaskViewModel()
        {
            CreateData();
            ResetButton();
        }

        public override void CreateData()
        {
            ResetCommand = new DelegateCommand(ResetClick);
            ClearCommand = new DelegateCommand(ClearClick);
            Messenger.Default.Register<string>(this, CalvoniaDevice.BroadcastLibrarySelectByID, Mask_ChangedEvent);
            MuteCommand = new DelegateCommand<MixerMaskModel>(Mute_Click);
        }

        private void Mask_ChangedEvent(string Channel)
        {
            // The broadcast value is ignored and the whole grid is rebuilt.
            ResetClick();
        }



        public override void MaxClick()
        {
            base.MaxClick();
            IsMax = IsMax ? false : true;
            RaisePropertyChanged("IsMax");
        }

        public override void CloseClick()
        {
            base.CloseClick();
            IsMax = true;
            RaisePropertyChanged("IsMax");

        }
        private void ResetClick()
        {
            // ResetButton replaces the collections, so the view is told about all three.
            ResetButton();
            RaisePropertyChanged("InNameList");
            RaisePropertyChanged("OutNameList");
            RaisePropertyChanged("MixerList");
        }

        private void ClearClick()
        {

            if (CalvoniaDevice.SelectMixer == null) return;
            CalvoniaDevice.DataControl.ClearMask(CalvoniaDevice.SelectMixer.Model.ID);
            // MixerList itself is not rebuilt here, only announced again.
            RaisePropertyChanged("MixerList");
            
        }

        private void Mute_Click(MixerMaskModel mixerMaskModel)
        {
            // Flips between "On" and "Off", with any text other than "On" becoming "On", and
            // writes the new text for this button's Num. A selected mixer is required.
            mixerMaskModel.Mute = mixerMaskModel.Mute == "On" ? "Off" : "On";
            CalvoniaDevice.DataControl.SetMasterMattingState(CalvoniaDevice.SelectMixer.Model.ID, mixerMaskModel.Num, mixerMaskModel.Mute);
        }

        public void ResetButton()
        {
            if (CalvoniaDevice.SelectMixer == null) return;

            InNameList = new ObservableCollection<ProChanel_Name_Set>();
            OutNameList = new ObservableCollection<ProChanel_Name_Set>();
            MixerList = new ObservableCollection<MixerMaskModel>();
            ChansData chansData = ChanModel.GetSelectChanData(CalvoniaDevice.SelectMixer, false);
            int indexCount = 0;
            foreach (var InChans in chansData.Ins)
            {
                ProChanel_Name_Set inNameSet = new ProChanel_Name_Set();
                // Key is the position in the channel list, not the channel number.
                inNameSet.Key = indexCount;
                inNameSet.Name = CalvoniaDevice.SelectMixer.ChanNameString(Convert.ToInt32(InChans));
                InNameList.Add(inNameSet);
                indexCount++;
            }
            indexCount = 0;
            foreach (var OutChans in chansData.Outs)
            {
                ProChanel_Name_Set outNameSet = new ProChanel_Name_Set();
                outNameSet.Key = indexCount;
                outNameSet.Name = CalvoniaDevice.SelectMixer.ChanNameString(Convert.ToInt32(OutChans));
                // Output mute comes from the stored attribute whose Num equals the position; if
                // none is found it is "Off".
                OutNameSet outSet = CalvoniaDevice.DataControl.Mixer_OutAttributeList[CalvoniaDevice.SelectMixer.Model.ID].Find(d => d.Num == indexCount);
                outNameSet.Mute = outSet != null ? outSet.Mute : "Off";
                OutNameList.Add(outNameSet);
                indexCount++;
            }

            ParamModel paramModel = CalvoniaDevice.DataControl.GetMixerAttribute(CalvoniaDevice.SelectMixer.Model.ID, "MaskGrid");
            // For example, WA 377 gives (377 - 257) / 1.2 = 100.
            GridWidth = paramModel == null ? 12 : (int)((paramModel.WA - 257) / 1.2);
            // The MixerList created above is replaced by the stored list for this mixer ID.
            MixerList = CalvoniaDevice.DataControl.Mixer_MaskAttributeList[CalvoniaDevice.SelectMixer.Model.ID];
            if(CalvoniaDevice.SelectMixer.Model.Mask.Mutes.Count != 0)
            {
                
                // Only mask numbers 1 to 8 are checked, and a mute byte x + 1 turns the button
                // with Num x "On". Buttons are never turned "Off" here, and every Num from 0 to 7
                // that has a mute must exist in MixerList.
                for(int x = 0; x < 8; x++)
                {
                    byte mask = CalvoniaDevice.SelectMixer.Model.Mask. Mutes.Find(d => d == (byte)(x+1));
                    if(mask != '\0')
                    {
                        MixerList.Where(d => d.Num == x).FirstOrDefault().Mute = "On";
                    }
                }
            }
        }

        public static MixerType GetBtnType(string inchan,string outchan)
        {
            if (CalvoniaDevice.SelectMixer == null) return null;
            ChansData chansData = ChanModel.GetSelectChanData(CalvoniaDevice.SelectMixer, false);
            // A name not in the list gives FindIndex -1, which the byte cast turns into 255.
            byte indexInChan = (byte)chansData.Ins.FindIndex(d => d == inchan);
            byte indexOutChan = (byte)chansData.Outs.FindIndex(d => d == outchan);
            ParamModel paramModel = CalvoniaDevice.DataControl.GetMixerAttribute(CalvoniaDevice.SelectMixer.Model.ID, "CrossPoint");
          
            return new MixerType
            {
                IsCheck = CalvoniaDevice.DataControl.GetMixingState(CalvoniaDevice.SelectMixer.Model.ID, indexInChan, indexOutChan) == "On" ? true : false,
                TypeName = "."
            };
        }
        /// <summary>
        /// Toggles all mask entries together. If any entry is unchecked (false sorts first), all
        /// become checked; otherwise all become unchecked. An empty collection stays empty, and
        /// ToList forces the lazy Select to run its setters.
        /// </summary>
        private void ButtonSwitchForKeyFixed()
        {
            if (CalvoniaDevice.SelectMixer == null || CalvoniaDevice.SelectMixer.Mixer_MaskCollection == null) return;

            int count = CalvoniaDevice.SelectMixer.Mixer_MaskCollection.Count;
            if (count == 0)
            {
                CalvoniaDevice.SelectMixer.Mixer_MaskCollection.Select(c => { c.IsCheck = true; return c; }).ToList();
            }
            else
            {
                bool item = CalvoniaDevice.SelectMixer.Mixer_MaskCollection.OrderBy(d => d.IsCheck).FirstOrDefault().IsCheck;
                if (item == false)
                {
                    CalvoniaDevice.SelectMixer.Mixer_MaskCollection.Select(c => { c.IsCheck = true; return c; }).ToList();
                }
                else
                {
                    CalvoniaDevice.SelectMixer.Mixer_MaskCollection.Select(c => { c.IsCheck = false; return c; }).ToList();
                }
            }
        }


    }
}
