/*
 * Builds two crosspoint grids for the selected mixer and keeps their cells in step with the device
 * data. The first grid has inputs as rows and outputs as columns; the second is transposed.
 * CreateData creates the commands and empty collections, then GetData passes the input and output
 * channel lists to ParseStringArray, which fills the titles and rows of one grid per call. Every
 * cell keeps its column index in Num and its crosspoint, and RefreshStates uses the row and Num
 * pair to read each cell's state again from DataControl. Reset, clear and cell clicks change the
 * mixer through DataControl or the device, then refresh both grids.
 */
using Calvonia.Modules.Commons;
using Calvonia.Modules.Generator;
using DevOperate;
using Mconsole.Services;
using Mconsole.Modules.Models.FunctionModule;
using Mconsole.Modules.ViewModels;
using Prism.Commands;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Calvonia.Modules.ViewModels
{
    public class In_Out_MatrixMixViewModel : FunctionViewModelBase
    {
        /// <summary>
        /// Rows of the input-major grid, one per input with a cell per output, filled by
        /// ParseStringArray with type "IN".
        /// </summary>
        public ObservableCollection<MatrixMixModel> In_MatrixMixList { get; set; }
        /// <summary>
        /// Column headers of the input grid, one per entry of the selected input list, in the
        /// list's order.
        /// </summary>
        public ObservableCollection<FunctionModelBase> In_ColumnTitleList { get; set; }

        public ObservableCollection<FunctionModelBase> In_RowTitleList { get; set; }

        /// <summary>
        /// Rows of the output-major grid: row i is output i, and cell j is the crosspoint from
        /// input j.
        /// </summary>
        public ObservableCollection<MatrixMixModel> Out_MatrixMixList { get; set; }
        /// <summary>
        /// Output column headers, sorted by channel number.
        /// </summary>
        public ObservableCollection<FunctionModelBase> Out_ColumnTitleList { get; set; }
        public ObservableCollection<FunctionModelBase> Out_RowTitleList { get; set; }

        /// <summary>
        /// Half the length of the input channel list, so 8 entries give 4; integer division drops
        /// an odd remainder.
        /// </summary>
        public int InColumns { get; set; }
        public int OutColumns { get; set; }

        public DelegateCommand ResetCommand { get; private set; }
        public DelegateCommand ClearCommand { get; private set; }
        /// <summary>
        /// Receives the clicked cell as its parameter.
        /// </summary>
        public DelegateCommand<MixerChannelControl> MuteCommand { get; private set; }

        /// <summary>The panel opens on the selected device's mixer; with none selected it stays empty.</summary>
        public In_Out_MatrixMixViewModel()
        {
            // Without a mixer CreateData is skipped, so the commands and collections stay null.
            if (CalvoniaDevice.SelectMixer != null) CreateData();
        }
        private void ResetClick()
        {
            // With no selected mixer there is nothing to reset. The cells of both grids read
            // their state again.
            if (CalvoniaDevice.SelectMixer == null) return;

            CalvoniaDevice.DataControl.ResetMixer(CalvoniaDevice.SelectMixer.Model.ID);
            RefreshStates();
            RaisePropertyChanged("In_MatrixMixList");
        }

        private void ClearClick()
        {

            if (CalvoniaDevice.SelectMixer == null) return;
            // ClearMixer works on the stored data by mixer ID; the grids keep their cells and only
            // read their states again.
            CalvoniaDevice.DataControl.ClearMixer(CalvoniaDevice.SelectMixer.Model.ID);
            RefreshStates();
            RaisePropertyChanged("In_MatrixMixList");

        }

        /// <summary>
        /// A cell clicked switches its crosspoint (routed "On" or muted), which goes to the device;
        /// both grids and the lines follow.
        /// </summary>
        private void Mute_Click(MixerChannelControl cell)
        {
            if (cell?.Crosspoint?.Mixer == null || CalvoniaDevice.SelectMixer == null) return;
            // The cell's current Mute text picks the byte: "On" sets 1 and any other text sets 0,
            // on the crosspoint's Mixer block that is sent next.
            cell.Crosspoint.Mixer.Mute = (byte)(cell.Mute == "On" ? 1 : 0);
            DevOperateRelevantMethod.Instance?.SendBlock(CurDevRel, cell.Crosspoint, CFunIndex.FUN_MIXER_SET);
            RefreshStates();
            // MatrixLinesViewModel.MuteChangeMethod receives this broadcast and recolours the
            // channel lines from the mixer.
            AppHelper.Messenger.Default.Send(CalvoniaDevice.SelectMixer, CalvoniaDevice.BroadcastVisibleMuteChange);
        }

        /// <summary>Every cell reads its crosspoint's state again, as GetData first read it (the output grid's rows are the outputs).</summary>
        private void RefreshStates()
        {
            // One loop serves both grids. In the input grid, row i is the input and cell.Num the
            // output; in the output grid the pair is swapped, matching how ParseStringArray called
            // GetMixingState. SelectMixer is read without a check, so callers test it first.
            foreach (ObservableCollection<MatrixMixModel> list in new[] { In_MatrixMixList, Out_MatrixMixList })
                for (int i = 0; i < list.Count; i++)
                    foreach (MixerChannelControl cell in list[i].MixerChannelCollection)
                        cell.Mute = list == In_MatrixMixList ? CalvoniaDevice.DataControl.GetMixingState(CalvoniaDevice.SelectMixer.Model.ID, i, cell.Num)
                            : CalvoniaDevice.DataControl.GetMixingState(CalvoniaDevice.SelectMixer.Model.ID, cell.Num, i);
        }

        public override void CreateData()
        {
            // The collections must exist before GetData, because ParseStringArray adds to them and
            // does not create them.
            ResetCommand = new DelegateCommand(ResetClick);
            ClearCommand = new DelegateCommand(ClearClick);
            MuteCommand = new DelegateCommand<MixerChannelControl>(Mute_Click);
            In_ColumnTitleList = new ObservableCollection<FunctionModelBase>();
            In_RowTitleList = new ObservableCollection<FunctionModelBase>();
            In_MatrixMixList = new ObservableCollection<MatrixMixModel>();
            Out_ColumnTitleList = new ObservableCollection<FunctionModelBase>();
            Out_RowTitleList = new ObservableCollection<FunctionModelBase>();
            Out_MatrixMixList = new ObservableCollection<MatrixMixModel>();
            GetData();
        }

        private void GetData()
        {
            // Ins fills the input grid and Outs fills the output grid.
            ChansData chansData = ChanModel.GetSelectChanData(CalvoniaDevice.SelectMixer);

            ParseStringArray(chansData.Ins, "IN");
            ParseStringArray(chansData.Outs, "OUT"); ;
        }

        private void ParseStringArray(List<string> strArray, string type)
        {
            ObservableCollection<FunctionModelBase> TitleList;
            ObservableCollection<MatrixMixModel> MatrixMixList;
            int rows, columns;
            string id;
            if (type == "IN")
            {
                rows = CalvoniaDevice.SelectMixer.Model.InMaxCount;
                columns = CalvoniaDevice.SelectMixer.Model.OutMaxCount;
                id = CalvoniaDevice.SelectMixer.Model.ID;
                TitleList = In_ColumnTitleList;
                MatrixMixList = In_MatrixMixList;
                InColumns = strArray.Count / 2;

                foreach (var str in strArray)
                {
                    FunctionModelBase _ColumnModel = new FunctionModelBase();
                    // Each entry must parse as an integer, or Convert throws FormatException. The
                    // number is both the header value and the key for its display name.
                    int intvalue = Convert.ToInt32(str);
                    _ColumnModel.Value = intvalue;
                    _ColumnModel.Title = CalvoniaDevice.SelectMixer.ChanNameString(intvalue);
                    TitleList.Add(_ColumnModel);
                }
            }
            else
            {
                rows = CalvoniaDevice.SelectMixer.Model.OutMaxCount;
                columns = CalvoniaDevice.SelectMixer.Model.InMaxCount;
                id = CalvoniaDevice.SelectMixer.Model.ID;
                TitleList = Out_ColumnTitleList;
                MatrixMixList = Out_MatrixMixList;
                OutColumns = strArray.Count / 2;

                List<int> tempArray = new List<int>();
                foreach (var str in strArray)
                {
                    tempArray.Add(Convert.ToInt32(str));
                }
                // Output headers are sorted numerically, so entries "3","1","2" give headers 1, 2,
                // 3; input headers keep the list's order.
                tempArray.Sort();
                int workMode = CalvoniaDevice.SelectMixer.Model.WorkMode;
                   
                foreach (var temp in tempArray)
                {
                    FunctionModelBase _ColumnModel = new FunctionModelBase { Value = temp };
                    // In work mode 2 the name is looked up with the channel number plus 256, while
                    // Value keeps the plain number.
                    if (workMode == 2) _ColumnModel.Title = CalvoniaDevice.SelectMixer.ChanNameString(temp + 256);
                    else _ColumnModel.Title = CalvoniaDevice.SelectMixer.ChanNameString(temp);
                    TitleList.Add(_ColumnModel);
                }
                    
            }

            // Row i reads TitleList[i], so TitleList must hold at least `rows` entries or this
            // throws. Each cell is filled from its crosspoint: input row to output column, in the
            // output grid input column to output row.
            CalvoniaMixer mixer = CalvoniaDevice.SelectMixer;
            for (int i = 0; i < rows; i++)
            {
                MatrixMixModel matrixMixModel = new MatrixMixModel();
                matrixMixModel.Title = CalvoniaDevice.SelectMixer.ChanNameString(TitleList[i].Value);
                matrixMixModel.MixerChannelCollection = new ObservableCollection<MixerChannelControl>();
                for (int j = 0; j < columns; j++)
                {
                    MixerChannelControl mixerChannelControl = new MixerChannelControl();
                    // In the input grid, row i is the input and column j the output. The output
                    // grid swaps them, so its cell at row 2, column 5 is input 5 to output 2.
                    int input = type == "IN" ? i : j, output = type == "IN" ? j : i;
                    mixerChannelControl.Mute = CalvoniaDevice.DataControl.GetMixingState(id, input, output);
                    // Num is the column index, which RefreshStates pairs with the row index to
                    // read the state again.
                    mixerChannelControl.Num = j;
                    mixerChannelControl.Crosspoint = mixer.Crosspoint(input, output);
                    matrixMixModel.MixerChannelCollection.Add(mixerChannelControl);
                }

                MatrixMixList.Add(matrixMixModel);
            }
        }
    }
}
