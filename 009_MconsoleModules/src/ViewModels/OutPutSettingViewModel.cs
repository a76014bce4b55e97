using DevOperate;
using Mconsole.Commom;
using Mconsole.Modules.Models.FunctionModule;
using Prism.Commands;
using Prism.Regions;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace Mconsole.Modules.ViewModels
{
    /// <summary>
    /// View model for the output screen: analog, AES/EBU and Dante outputs, their current sources,
    /// and which sources can be chosen.
    /// </summary>
    public class OutPutSettingViewModel : FunctionViewModelBase
    {
        
        public ObservableCollection<ProInSrc> OutPutSettingList { get; set; } = new ObservableCollection<ProInSrc>();
        public ObservableCollection<OutPutSettingModel> AnalogList { get; set; } = new ObservableCollection<OutPutSettingModel>();
        public ObservableCollection<OutPutSettingModel> AES_EBUList { get; set; } = new ObservableCollection<OutPutSettingModel>();
        public ObservableCollection<OutPutSettingModel> DanteList { get; set; } = new ObservableCollection<OutPutSettingModel>();

        public bool DanteEnable { get; set; } = true;
        public bool AnalogEnable { get; set; } = true;
        public bool ModelEnable { get; set; } = true;
        public bool AESEnable { get; set; } = true;
        public bool DanteVisible { get; set; } = true;

        public DelegateCommand<ProSource> SelectCommand { get;} 
        public DelegateCommand<ProInSrc> SetingModelCommand { get;} 

        public OutPutSettingViewModel()
        {
            this.SelectCommand = new DelegateCommand<ProSource>(Select_Click);
            this.SetingModelCommand = new DelegateCommand<ProInSrc>(SetingModel_Click);
        }


        public override void CreateData()
        {
            // This takes the shared list itself, not a copy, so changes to either are visible
            // through both.
            OutPutSettingList = info.inSrcNumList;

            //获取analog
            AnalogList.Clear();
            dataCalcFormViewModel models = new dataCalcFormViewModel();


            //analog 部分
            var _analogList = OutPutSettingList.Where(p => p.name.ToLower().Contains("analog")).ToList();

            foreach (var item in _analogList)
            {
                // The index is the position inside the group, not in the full list; only analog
                // outputs get the 100f value, the gain and the calc models.
                AnalogList.Add(new OutPutSettingModel(item.AnaName, _analogList.IndexOf(item), item.curSrcindex, item.srctype, 100f, item.reportedgain, models));
            }

            //获取aes
            var _AES_EBUList = OutPutSettingList.Where(p => p.name.ToLower().Contains("aes")).ToList();
            foreach (var item in _AES_EBUList)
            {
                AES_EBUList.Add(new OutPutSettingModel(item.AnaName, _AES_EBUList.IndexOf(item), item.curSrcindex, item.srctype));
            }

            // Only AnalogList is cleared at the start, so running CreateData again adds a second
            // copy of the AES and Dante entries.
            if (info.currModel.outPut.inputChanList.Count > 0)
                for (int i = 0; i < AES_EBUList.Count; i++)
                {
                    // The stored source index picks the entry whose channel address is read; the
                    // value read back then replaces CurSrcIndex and selects the delay limits from
                    // SRC.
                    var address = info.currModel.outPut.inputChanList.Find(p => p.type == "AES").itemlist[AES_EBUList[i].CurSrcIndex].Channel;
                    var srcIndex = Knob.@byte.M_SetReadUrl(address);
                    AES_EBUList[i].CurSrcIndex = srcIndex;

                    var config = info.outPutAnalogList.SRC[srcIndex];
                    AES_EBUList[i].EditAESDelay(config.MinValue, config.MaxValue);

                }



            var _DanteList = OutPutSettingList.Where(p => p.name.ToLower().Contains("dante")).ToList();
            foreach (var item in _DanteList)
            {
                DanteList.Add(new OutPutSettingModel(item.AnaName, _DanteList.IndexOf(item), item.curSrcindex, item.srctype));
            }


            if (info.currModel.outPut.inputChanList.Count > 0)
                for (int i = 0; i < DanteList.Count; i++)
                {
                    // Dante works like AES, but takes its limits from IN instead of SRC and needs
                    // an entry of type "DANTE".
                    var address = info.currModel.outPut.inputChanList.Find(p => p.type == "DANTE").itemlist[DanteList[i].CurSrcIndex].Channel;

                    var srcIndex = Knob.@byte.M_SetReadUrl(address);

                    DanteList[i].CurSrcIndex = srcIndex;
                    var config = info.outPutAnalogList.IN[srcIndex];
                    DanteList[i].EditDanteDelay(config.MinValue, config.MaxValue);
                }

        }


        private void Select_Click(ProSource value)
        {

            // Pushes one command per item with the source index, the input address, a fixed name
            // and the model, then refreshes once after the loop.
            foreach (var item in value.ProList)
            {
                //获取index
                var _itemList = info.outPutAnalogList.SRC.Where(p => p.ShowText == item.colModel.ColA).ToList();

                // The index is taken within the subset of SRC entries that share this item's ColA
                // text, not within the whole SRC list; it is -1 when CurSrc is not in that subset.
                var index = _itemList.IndexOf(item.colModel.CurSrc);
                var command = new SetGetDataCommand();
                command.SetProperty(index);

                command.SetProperty(item.colModel.IN_address.i_address);
                command.SetProperty("RioEinstZuweisen");
                command.SetProperty(value.ItemModel);
                CommandStackManager.Instance.Push(command);
            }
            StandardCmdRefreshMidi();

            ModeUpdataToIsItemEable(value.ItemModel);
            ModeUpdataToComboboxEables(value.ItemModel);
        }

        private void SetingModel_Click(ProInSrc value)
        {
        }

        private void ModeUpdataToIsItemEable(InSrc value)
        {
        }


        private string StringaToNumber(string str)
        {
            return null;
        }

        private ObservableCollection<ComboxIsEnableItem> CreateComboxItemList()
        {
            return null;
        }

        private void ModeUpdataToComboboxEables(InSrc value)
        {
        }

        /// <summary>
        /// Enables every entry first and then disables the ones that cannot be chosen. For a RIO
        /// source, index 1 blocks positions chan1 to chan2 inclusive; an Extended2 suffix blocks 0
        /// to 2 and an Extended4 suffix blocks 0 and 1.
        /// </summary>
        public void SetComboBoxState(OutPutSettingModel ouput, InSrc InModel, ObservableCollection<ComboxIsEnableItem> cobList, byte index, int chan1, int chan2)
        {
            byte length;

            // Resetting all entries first means no entry stays disabled from a previous call.
            cobList.ForEach(p => p.ItemIsEnable = true);

            // The text left after removing "NetworkAudioDante" is read as a number; text that is
            // not numeric makes Convert.ToInt32 throw.
            var dantecolC = InModel.ColC.Split(new[] { "NetworkAudioDante" }, StringSplitOptions.RemoveEmptyEntries);
            ComboxIsEnableItem tmp;


            if (InModel.srctype == Mconsole.Commom.JtajEnum.Enum_RIO_TYPE.RIO)
            {
                if (index == 1)
                {
                    // The length is cast to byte, so more than 255 sources wraps around; cobList
                    // must have at least that many entries.
                    length = (byte)info.inSrcNumList.Count;
                    InModel.ComboBoxIsEnableList = cobList;

                    for (byte i = 0; i < length; i++)
                    {
                        tmp = InModel.ComboBoxIsEnableList[i];

                        if (i >= chan1 && i < chan2 + 1)
                            tmp.ItemIsEnable = false;

                    }


                }
                else if (InModel.ColC.EndsWith("AmaninExtended2"))
                {
                    length = (byte)info.inSrcNumList.Count;
                    InModel.ComboBoxIsEnableList = cobList;

                    for (byte i = 0; i < length; i++)
                    {
                        tmp = InModel.ComboBoxIsEnableList[i];

                        if (i == 0 || i == 1 || i == 2)
                            tmp.ItemIsEnable = false;

                    }

                }
                else if (InModel.ColC.EndsWith("AmaninExtended4"))
                {
                    length = (byte)info.inSrcNumList.Count;
                    InModel.ComboBoxIsEnableList = cobList;

                    for (byte i = 0; i < length; i++)
                    {
                        tmp = InModel.ComboBoxIsEnableList[i];

                        if (i == 0 || i == 1)
                            tmp.ItemIsEnable = false;

                    }

                }

            }


            //dante
            if (InModel.srctype == Mconsole.Commom.JtajEnum.Enum_RIO_TYPE.DANTE)
            {
                string dantestr;
                int Dante_len;

                // This limit counts OutPutSettingList, while the RIO branch counts
                // info.inSrcNumList; both count the same list when CreateData has run.
                length = (byte)OutPutSettingList.Count;

                if (dantecolC.Length > 0)
                {
                    Dante_len = Convert.ToInt32(dantecolC[0]);
                }
                else
                {
                    Dante_len = 0;
                }

                InModel.ComboBoxIsEnableList = cobList;
                for (byte i = 0; i < length; i++)
                {
                    tmp = InModel.ComboBoxIsEnableList[i];

                    // Entries whose name contains "Audio" are skipped and stay enabled.
                    if (OutPutSettingList[i].name.Contains("Audio"))
                        continue;

                    var namearry = OutPutSettingList[i].name.Split(new[] { "NetworkAudioDante" }, StringSplitOptions.RemoveEmptyEntries);

                    if (namearry.Length > 0)
                    {
                        dantestr = namearry[0];
                    }
                    else
                    {
                        dantestr = "";
                    }

                    int ch_len = 0;

                    if (dantestr != "")
                    {
                        ch_len = Convert.ToInt32(dantestr);
                    }

                    // An entry is blocked when its position or its numeric suffix equals the Dante
                    // number; for example, Dante_len 2 blocks position 2 and any entry whose
                    // suffix is 2.
                    if (((i == Dante_len) || (ch_len == Dante_len)))
                        tmp.ItemIsEnable = false;

                }

            }
        }
    }


}
