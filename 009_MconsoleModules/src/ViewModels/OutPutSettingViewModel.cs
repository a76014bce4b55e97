using DevOperate;
using Mconsole.Modules.Models.FunctionModule;
using Mconsole.Services;
using Prism.Commands;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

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
            CreateData();
        }


        /// <summary>
        /// The device's output modes, and one row per output source selection, grouped as analog,
        /// AES/EBU and Dante by the output's name.
        /// </summary>
        public override void CreateData()
        {
            OutPutSettingList = new ObservableCollection<ProInSrc>(CurMess?.XLR_Out_Sel_List?.Values ?? Enumerable.Empty<ProInSrc>());
            ModelEnable = OutPutSettingList.Count > 0;

            AnalogList.Clear();
            AES_EBUList.Clear();
            DanteList.Clear();
            var outputs = (CurMess?.Final_Output_Sel ?? new Dictionary<string, ProSource>()).ToList();

            //aes 与 dante 部分, 其余为 analog
            var _AES_EBUList = outputs.Where(p => p.Key.ToLower().Contains("aes")).ToList();
            var _DanteList = outputs.Where(p => p.Key.ToLower().Contains("dante")).ToList();
            var _analogList = outputs.Except(_AES_EBUList).Except(_DanteList).ToList();

            // The index is the position inside the group, not in the full list.
            foreach (var item in _analogList)
                AnalogList.Add(NewRow(item, _analogList.IndexOf(item)));
            foreach (var item in _AES_EBUList)
                AES_EBUList.Add(NewRow(item, _AES_EBUList.IndexOf(item)));
            foreach (var item in _DanteList)
                DanteList.Add(NewRow(item, _DanteList.IndexOf(item)));
            AnalogEnable = AnalogList.Count > 0;
            AESEnable = AES_EBUList.Count > 0;
            DanteEnable = DanteVisible = DanteList.Count > 0;

            ModeUpdataToComboboxEables(OutPutSettingList.FirstOrDefault(p => p.InSrc?.IsEable == true)?.InSrc);
        }

        /// <summary>An output's row: its source selection and the sources it can choose.</summary>
        private OutPutSettingModel NewRow(KeyValuePair<string, ProSource> item, int index)
        {
            return new OutPutSettingModel
            {
                ProSourceValue = item.Value, OutPutModel = item.Key, Index = index.ToString(), IsOutPut = true, IsSelectEnable = true,
                Analog = item.Value?.Source?.SelName, CobList = CreateComboxItemList()
            };
        }


        /// <summary>
        /// The output's chosen source goes to the device, then the lists show what can still be
        /// chosen.
        /// </summary>
        private void Select_Click(ProSource value)
        {
            if (value?.Source == null) return;
            DevOperateRelevantMethod.Instance?.SendBlock(CurDevRel, value, CFunIndex.FUN_OUTPUT_SOURCE_SET);

            InSrc mode = OutPutSettingList.FirstOrDefault(p => p.InSrc?.IsEable == true)?.InSrc;
            ModeUpdataToIsItemEable(mode);
            ModeUpdataToComboboxEables(mode);
        }

        /// <summary>
        /// 标志选择事件: the chosen output mode is the one enabled, and goes to the device.
        /// </summary>
        private void SetingModel_Click(ProInSrc value)
        {
            if (value?.InSrc == null) return;
            ModeUpdataToIsItemEable(value.InSrc);
            ModeUpdataToComboboxEables(value.InSrc);
            DevOperateRelevantMethod.Instance?.SendBlock(CurDevRel, value, CFunIndex.FUN_OUTPUT_MODE_SET);
        }

        /// <summary>The chosen mode is the one enabled; the others are not.</summary>
        private void ModeUpdataToIsItemEable(InSrc value)
        {
            foreach (ProInSrc item in OutPutSettingList)
                if (item.InSrc != null) item.InSrc.IsEable = item.InSrc == value;
        }


        private string StringaToNumber(string str)
        {
            return null;
        }

        /// <summary>The sources an output can choose: the device's inputs, by their names, from 0.</summary>
        private ObservableCollection<ComboxIsEnableItem> CreateComboxItemList()
        {
            byte value = 0;
            return new ObservableCollection<ComboxIsEnableItem>((CurMess?.Gain_In_List ?? new Dictionary<string, ProGain>()).Keys.Select(channel =>
                new ComboxIsEnableItem { ProName = CurMess.In_ChannelNames?.GetValueOrDefault(channel)?.Chanel_Name_Set?.NameText ?? channel, Value = value++, IsEnable = true }));
        }

        /// <summary>
        /// Each output's list is made selectable again under the chosen mode; the second output of
        /// a group (index 1) can't take the source the first one uses.
        /// </summary>
        private void ModeUpdataToComboboxEables(InSrc value)
        {
            foreach (var group in new[] { AnalogList, AES_EBUList, DanteList })
                for (int i = 0; i < group.Count; i++)
                {
                    if (group[i].CobList == null) continue;
                    int chan = i > 0 ? group[i - 1].ProSourceValue?.Source?.Sel ?? -1 : -1;
                    SetComboBoxState(group[i], value, group[i].CobList, (byte)i, chan, chan);
                }
        }

        /// <summary>
        /// Enables every entry first and then disables the ones that cannot be chosen: index 1
        /// blocks positions chan1 to chan2 inclusive; an output named ...Extended2 blocks 0 to 2
        /// and ...Extended4 blocks 0 and 1.
        /// </summary>
        public void SetComboBoxState(OutPutSettingModel ouput, InSrc InModel, ObservableCollection<ComboxIsEnableItem> cobList, byte index, int chan1, int chan2)
        {
            int length = cobList.Count;

            // Resetting all entries first means no entry stays disabled from a previous call.
            foreach (ComboxIsEnableItem p in cobList) p.IsEnable = true;

            // The number after "Dante" in the output's name; a name without one reads 0.
            string name = ouput.OutPutModel ?? string.Empty;
            var dantecolC = name.Split(new[] { "Dante", "dante" }, StringSplitOptions.RemoveEmptyEntries);
            ComboxIsEnableItem tmp;

            for (int i = 0; i < length; i++)
            {
                tmp = cobList[i];
                if (index == 1 && i >= chan1 && i < chan2 + 1)
                    tmp.IsEnable = false;
                else if (name.EndsWith("Extended2") && (i == 0 || i == 1 || i == 2))
                    tmp.IsEnable = false;
                else if (name.EndsWith("Extended4") && (i == 0 || i == 1))
                    tmp.IsEnable = false;
            }

            //dante
            if (name.ToLower().Contains("dante"))
            {
                int Dante_len = dantecolC.Length > 0 && int.TryParse(dantecolC[dantecolC.Length - 1], out int n) ? n : 0;
                for (int i = 0; i < length; i++)
                {
                    tmp = cobList[i];
                    // An entry is blocked when its position or its numeric suffix equals the Dante
                    // number; for example, Dante_len 2 blocks position 2 and any entry whose
                    // suffix is 2.
                    string digits = new string((tmp.ProName ?? string.Empty).Reverse().TakeWhile(char.IsDigit).Reverse().ToArray());
                    int ch_len = digits != "" ? Convert.ToInt32(digits) : 0;
                    if (((i == Dante_len) || (ch_len == Dante_len)))
                        tmp.IsEnable = false;
                }
            }
        }
    }


}
