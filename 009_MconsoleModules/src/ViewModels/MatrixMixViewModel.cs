/*
 * Builds the matrix mix grid and drives its device writes. CreateData fills the column and row
 * title lists, then creates one ItemMatrix per channel in two groups. It then wraps each cell in a
 * MixerStateInfo whose flags are read from the device. Which channels become titles and which
 * become cells depends on channelType. Reset, Clear and Mute pick the checked titles and pass the
 * matching cells to SetMatrixState, which reads or writes device addresses offset by each cell's
 * Num. SliderChangeMethod keeps the last shown channels in ShowChans and replays them on its next
 * call and from a 200 ms timer.
 */
using DevOperate;
using Mconsole.Commom;
using Mconsole.Modules.Models.FunctionModule;
using Newtonsoft.Json;
using Prism.Commands;
using Prism.Regions;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using System.Windows;
using System.Windows.Media;

namespace Mconsole.Modules.ViewModels
{
    class MatrixMixViewModel : FunctionViewModelBase
    {


        /// <summary>
        /// Holds one MixerStateInfo per entry of Matrix, in the same order, and is filled at the
        /// end of CreateData; ResetClick and ClearClick find their entries by Num.
        /// </summary>
        public ObservableCollection<ItemMatrix> MatrixMixList { get; set; } = new ObservableCollection<ItemMatrix>();


        /// <summary>
        /// Holds one entry per pair of channel name and channel index, so a name repeats once for
        /// each index in its range; IsChecked on these entries selects the cells that Reset and
        /// Clear act on.
        /// </summary>
        public ObservableCollection<MatrixChanItem> ColumnTitleList { get; set; } = new ObservableCollection<MatrixChanItem>();
        public ObservableCollection<MatrixChanItem> RowTitleList { get; set; } = new ObservableCollection<MatrixChanItem>();
        public int Columns { get; set; } = 0;


        public DelegateCommand ResetCommand { get; } 
        public DelegateCommand ClearCommand { get; } 
        public DelegateCommand<ProMixer> MuteCommand { get; } 

        /// <summary>
        /// The order matters: the titles come first because each ItemMatrix constructor takes the
        /// opposite title list's Count, and Matrix must be full before the last loop indexes the
        /// parameter list by Matrix position.
        /// </summary>
        public override void CreateData()
        {
            List<string> channel1, Mchannel1, channel2, Mchannel2;

            //以main视角初始化列表
            if (channelType == Enum_Channel_Type.In)
            {
                // Mchannel1 and Mchannel2 must each hold at least one name, because their first
                // and last entries are looked up in info.channels below.
                InitOutputChannelData(out channel1, out Mchannel1, Enum_Channel_Type.Out, Enum_Main_Type.In);
                InitOutputChannelData(out channel2, out Mchannel2, Enum_Channel_Type.Out, Enum_Main_Type.In);

                //mix部分
                ParseStringArray(Mchannel1, RowTitleList.Select(p => p.Title).ToList(), Enum_Channel_Type.Out);
                ParseStringArray(Mchannel2, RowTitleList.Select(p => p.Title).ToList(), Enum_Channel_Type.Out);

                // M1..MC1 is an inclusive range of channel indices. If the first name maps to 4
                // and the last to 7, each name in channel1 gets four column titles, with
                // ChannelIndex 4, 5, 6 and 7.
                var M1 = info.channels[Mchannel1[0]];
                var MC1 = info.channels[Mchannel1[Mchannel1.Count - 1]];

                var M2 = info.channels[Mchannel2[0]];
                var MC2 = info.channels[Mchannel2[Mchannel2.Count - 1]];

                foreach (var item in channel1)
                {
                    // FindIndex returns -1 when the name is not in ModelList1, and address 0 is
                    // then used. Otherwise the ModelList1 position indexes
                    // info.currModel.paramList, so the two lists must line up.
                    var index = ModelList1.FindIndex(p => p.Name == item);

                    for (int i = M1; i <= MC1; i++)
                    {
                        var timeDelay = Knob.int16.SetReadUrl(index == -1 ? 0 : info.currModel.paramList[index].addr.x_address, i);

                        this.ColumnTitleList.Add(new MatrixChanItem() { ChannelIndex = i, Title = item, TimeDelay = timeDelay });
                    }

                }

                foreach (var item in channel2)
                {
                    var index = ModelList1.FindIndex(p => p.Name == item);
                    for (int i = M2; i <= MC2; i++)
                    {
                        var timeDelay = Knob.int16.SetReadUrl(index == -1 ? 0 : info.currModel.paramList[index].addr.x_address, i);
                        this.ColumnTitleList.Add(new MatrixChanItem() { ChannelIndex = i, Title = item, TimeDelay = timeDelay });
                    }

                }
            }
            else
            {
                InitOutputChannelData(out channel1, out Mchannel1, Enum_Channel_Type.In, Enum_Main_Type.Out);
                InitOutputChannelData(out channel2, out Mchannel2, Enum_Channel_Type.In, Enum_Main_Type.Out);
                //mix部分
                ParseStringArray(Mchannel1, ColumnTitleList.Select(p => p.Title).ToList(), Enum_Channel_Type.In);
                ParseStringArray(Mchannel2, ColumnTitleList.Select(p => p.Title).ToList(), Enum_Channel_Type.In);

                var i1 = info.channels[Mchannel1[0]];
                var i2 = info.channels[Mchannel1[Mchannel1.Count - 1]];

                var i3 = info.channels[Mchannel2[0]];
                var i4 = info.channels[Mchannel2[Mchannel2.Count - 1]];

                foreach (var item in channel1)
                {
                    // The output side mirrors the input branch, but the names are looked up in
                    // ModelList2 and the titles go to RowTitleList.
                    var index = ModelList2.FindIndex(p => p.Name == item);
                    for (int i = i1; i <= i2; i++)
                    {

                        var timeDelay = Knob.int16.SetReadUrl(index == -1 ? 0 : info.currModel.paramList[index].addr.x_address, i);

                        this.RowTitleList.Add(new MatrixChanItem() { ChannelIndex = i, Title = item, TimeDelay = timeDelay });
                    }

                }

                foreach (var item in channel2)
                {
                    var index = ModelList2.FindIndex(p => p.Name == item);
                    for (int i = i3; i <= i4; i++)
                    {
                        var timeDelay = Knob.int16.SetReadUrl(index == -1 ? 0 : info.currModel.paramList[index].addr.x_address, i);
                        this.RowTitleList.Add(new MatrixChanItem() { ChannelIndex = i, Title = item, TimeDelay = timeDelay });
                    }

                }
            }


            //在初始化数据前加载
            list_Matrix = Knob.matrix.ReadMatrixStateListAll(info.channels.Count, 0);


            // Both this state and list_Matrix are read for every channel in info.channels before
            // any cell is built; every ItemMatrix then shares that same list_Matrix through
            // MatrixInSrcList.
            list_MixerState = Knob.mixer.ReadAllState(info.channels.Count);

            // Mchannel1[0] is a string, so "+ i" concatenates rather than adds: a first name "A"
            // with i = 2 gives RowIndex or ColumnIndex "A2".
            for (int i = 0; i < channel1.Count; i++)
            {
                ItemMatrix matrix = null;
                if (channelType == Enum_Channel_Type.In)
                {
                    // Every channel1 name must be in ModelList2; Find returns null otherwise, and
                    // reading Addr then throws.
                    var C1 = ModelList2.Find(p => p.Name == channel1[i]).Addr.i_address;
                    matrix = new ItemMatrix(RowTitleList.Count, C1);
                    matrix.RowIndex = Mchannel1[0] + i;
                }
                else
                {
                    var M1 = ModelList2.Find(p => p.Name == channel1[i]).Addr.i_address;
                    matrix = new ItemMatrix(ColumnTitleList.Count, M1);
                    matrix.ColumnIndex = Mchannel1[0] + i;
                }



                matrix.Num = i;
                matrix.Name = channel1[i];
                matrix.IsVIP = ModelList1[i].IsVIP;
                matrix.MatrixInSrcList = list_Matrix;
                this.Matrix.Add(matrix);
            }

            // count offsets Num so channel2 cells follow the channel1 cells. With 8 channel1
            // cells, the first channel2 cell gets Num 8, and Num is added to parameter addresses
            // in SetMatrixState.
            int count = this.Matrix.Count;
            for (int i = 0; i < channel2.Count; i++)
            {
                ItemMatrix matrix = null;
                if (channelType == Enum_Channel_Type.In)
                {
                    var C2 = ModelList2.Find(p => p.Name == channel2[i]).Addr.i_address;
                    matrix = new ItemMatrix(RowTitleList.Count, C2);
                    matrix.RowIndex = Mchannel2[0] + i;
                }
                else
                {
                    var M2 = ModelList2.Find(p => p.Name == channel2[i]).Addr.i_address;
                    matrix = new ItemMatrix(ColumnTitleList.Count, M2);
                    matrix.ColumnIndex = Mchannel2[0] + i;
                }


                matrix.Num = count + i;
                matrix.IsVIP = ModelList1[i].IsVIP;
                matrix.MatrixInSrcList = list_Matrix;
                matrix.Name = channel2[i];
                this.Matrix.Add(matrix);
            }


            // Keeps the GET_SET parameters of mixer base or volume control type, sorted by
            // i_address, so the loop below can hand them out in blocks of info.channels.Count.
            var list = info.currModel.paramList.Where(p => (ParamEnumUtil.GetTypeFromByName(p.col_A) == Enum_Param_Type_.MIXER_BASE ||
                                                  ParamEnumUtil.GetTypeFromByName(p.col_A) == Enum_Param_Type_.VOLUMECONTROL_MODULE)
                                                  && p.updateevent == (int)Enum_Update_Event_.GET_SET).OrderBy(p => p.addr.i_address).ToList();

            //Mix 独立列

            for (int i = 0;i< list.Count;i+= info.channels.Count)
            {
                // GetRange throws ArgumentException unless list.Count is a multiple of the channel
                // count. For example, 20 parameters with 8 channels fail on the third block,
                // because 16 + 8 > 20.
                var subList = list.GetRange(i, info.channels.Count);
                ResponseItemMatrix(subList, Matrix);
            }

            // Keeps the parameters with id 347 or 348. The loop below indexes this list by Matrix
            // position, so it needs at least Matrix.Count entries.
            list = list.Where(p => p.id == 347 || p.id == 348).ToList();

            for (int i = 0; i < Matrix.Count; i++)
            {
                // The base address is o_address for In and i_address otherwise; the four flags are
                // read at offsets 0, 1, 2 and 6 from it.
                var muteAddress = channelType == Enum_Channel_Type.In ? list[i].addr.o_address : list[i].addr.i_address;
                var mixerState = new MixerStateInfo(Matrix[i], list[i].description);
                PropertyChangedHelper.UpdateHelper(mixerState, Knob.@bool.ReadUrl(muteAddress), x => x.MixerMute);
                PropertyChangedHelper.UpdateHelper(mixerState, Knob.@bool.ReadUrl(muteAddress + 1), x => x.MatrixMute);
                PropertyChangedHelper.UpdateHelper(mixerState, Knob.@bool.ReadUrl(muteAddress + 2), x => x.MixerSafe);
                PropertyChangedHelper.UpdateHelper(mixerState, Knob.@bool.ReadUrl(muteAddress + 6), x => x.Phantom);

                this.MatrixMixList.Add(mixerState);
            }


            MessageManager.Instance.WorkMod += new MessageManager.Handler<WorkMode>(this.WorkModeChanged);
        }

        /// <summary>
        /// On LOCAL, clears GloableSoltUse on every cell whose Name or RowName is an output
        /// channel; other modes change nothing.
        /// </summary>
        private void WorkModeChanged(WorkMode obj)
        {
            if (obj == WorkMode.LOCAL)
                SetMatrixVisible(false, info.outputChannels.ToArray());
        }

        /// <summary>
        /// With Parallel set, the count from param.WriteUrl is written to c_address + Num for the
        /// first cell of each channel name. Without it, the cells matching chans[0] are read at
        /// o_address + Num, and only a "header"-format parameter then writes a value back.
        /// </summary>
        private void SetMatrixState(ParamModel param, string[] chans, ObservableCollection<ItemMatrix> Matrixs, bool Parallel = false)
        {
            CheckUsedSoltBoolean = false;

            // A call with no cells returns before WriteUrl is called, though CheckUsedSoltBoolean
            // has already been cleared.
            if (Matrixs.Count == 0)
                return;
            int count;
            var str = param.WriteUrl(out count);

            if (Parallel)
            {
                for (int i = 0; i < chans.Length; i++)
                {
                    // Sleeps timeDelay seconds on the calling thread before each channel; for
                    // example, a timeDelay of 0.05 gives 50 ms per channel.
                    Thread.Sleep((int)(timeDelay * 1000));
                    var channel = chans[i];
                    // Only the first cell with this name is written, and names missing from
                    // Matrixs are skipped.
                    int j = Matrixs.ToList().FindIndex(p => p.Name == channel);
                    if (j == -1) continue;

                    // GloableSoltUse is true for a cell only while its own write is in progress.
                    Matrixs[j].GloableSoltUse = true;

                    var address = param.addr.c_address + Matrixs[j].Num;
                    Knob.Int16Pool.Write(address, (short)(count));
                    Matrixs[j].GloableSoltUse = false;
                };
            }
            else
            {

                // Only chans[0] is used here. An empty chans throws IndexOutOfRangeException,
                // which Mute_Click's catch logs when the call comes from there.
                if (Matrixs.Any(p => p.Name == chans[0]))
                {
                    var muteState = false;
                    // Also takes any cell with MixerSafe set, whatever its name.
                    foreach (var item in Matrixs.Where(p => p.Name == chans[0] || p.RowName == chans[0] || p.MixerSafe))
                    {
                        item.GloableSoltUse = true;
                        Thread.Sleep((int)(timeDelay * 1000));

                        var address = param.addr.o_address + item.Num;

                        // Each read overwrites muteState, so it ends holding the value of the last
                        // cell visited.
                        muteState = Knob.Int16Pool.Read(address) == 1?true:false;

                        item.GloableSoltUse = false;
                    }

                    // Writes the negation of the last value read to o_address + 1.
                    if(param.Format == "header")
                        Knob.@bool.WriteUrl(param.addr.o_address +1, !muteState, false);

                }

            }


        }
        /// <summary>
        /// Sets GloableSoltUse to value on every cell whose Name or RowName matches one of chans.
        /// </summary>
        private void SetMatrixVisible(bool value, string[] chans)
        {
            if (this.Matrix.Count == 0) return;

            foreach (var channel in chans)
            {

                var itemMatrixlist = this.Matrix.Where(p => p.Name == channel || p.RowName == channel);
                if (itemMatrixlist == null)
                    continue;
                foreach (var item in itemMatrixlist)
                {
                    item.GloableSoltUse = value;
                }
            }

        }




        /// <summary>
        /// Only wires up the commands; the lists stay empty until CreateData runs.
        /// </summary>
        public MatrixMixViewModel()
        {
            this.ResetCommand = new DelegateCommand(new Action(this.ResetClick));
            this.ClearCommand = new DelegateCommand(new Action(this.ClearClick));
            this.MuteCommand = new DelegateCommand<ProMixer>(Mute_Click);
        }

        private void ResetClick()
        {
            try
            {
                // A cell is affected only if its Name is a checked column title and its RowName a
                // checked row title. With nothing checked, matrix is empty and SetMatrixState
                // returns at once.
                var columnTitleList = this.ColumnTitleList.Where(p => p.IsChecked).ToList();
                var rowTitleList = this.RowTitleList.Where(p => p.IsChecked).ToList();
                var matrix = this.Matrix.Where(p => columnTitleList.Exists(c => c.Title == p.Name) && rowTitleList.Exists(r => r.Title == p.RowName)).ToList();
                if (matrix == null)
                    return;

                var num = matrix.Select(p => p.Num).ToList();

                // SetReset runs on the local MixerStateInfo entries first; then the parameter with
                // id 173 is written once per checked column name.
                this.MatrixMixList.Where(p => num.Contains(p.Num)).ToList().ForEach(p => p.SetReset());

                // If no parameter has id 173 and matrix is not empty, the null param throws in
                // SetMatrixState, and the catch below logs it.
                SetMatrixState(info.currModel.paramList.Find(p => p.id == 173), columnTitleList.Select(p => p.Title).ToArray(), new ObservableCollection<ItemMatrix>(matrix), true);
            }
            catch (Exception e)
            {
                // Logs only the message; the command then ends without rethrowing.
                Mconsole.Commom.LogHelper.WriteInfo(e.Message);
            }
        }

        private void ClearClick()
        {
            try
            {
                var columnTitleList = ColumnTitleList.Where(p => p.IsChecked).ToList();
                if (columnTitleList == null)
                    return;


                var rowTitleList = RowTitleList.Where(p => p.IsChecked).ToList();
                if (rowTitleList == null)
                    return;

                var itemMatrixlist = this.Matrix.Where(p => columnTitleList.Exists(c => c.Title == p.Name) && rowTitleList.Exists(r => r.Title == p.RowName)).ToList();
                if (itemMatrixlist == null)
                    return;

                var num = itemMatrixlist.Select(p => p.Num).ToList();

                this.MatrixMixList.Where(p => num.Contains(p.Num)).ToList().ForEach(p => p.SetClear());
                // Follows the same path as ResetClick, using SetClear and the parameter with id
                // 172.
                SetMatrixState(info.currModel.paramList.Find(p => p.id == 172), columnTitleList.Select(p => p.Title).ToArray(), new ObservableCollection<ItemMatrix>(itemMatrixlist), true);
            }
            catch (Exception e)
            {
                Mconsole.Commom.LogHelper.WriteInfo(e.Message);
            }
        }

        private void Mute_Click(ProMixer value)
        {
            try
            {
                // Each checked entry's ControlModel name is looked up in filterChanSetShowList.
                // Distinct drops duplicates, so each type triggers SliderChangeMethod once.
                var list = value.ProList.Where(d => d.IsChecked);

                if (list != null)
                {
                    foreach (var item in list.Select(i => i.ControlModel.ToString()).Distinct())
                    {
                        var fcAddr = info.filterChanSetShowList.FirstOrDefault(f => f.Type == item);

                        if (fcAddr != null)
                            SliderChangeMethod(fcAddr.ShowMixerType);


                    }
                }
            }
            catch (Exception e)
            {
                Mconsole.Commom.LogHelper.WriteInfo(e.Message);
            }
        }

        /// <summary>
        /// Elapsed fires on a thread-pool thread, so the replay in SliderTiemMethod, including its
        /// Sleeps, runs off the thread that raised the command.
        /// </summary>
        private System.Timers.Timer SliderTiTime { get; } = new System.Timers.Timer();
        /// <summary>
        /// Holds the channel names shown by the previous SliderChangeMethod call; it is null until
        /// the first call.
        /// </summary>
        private string[] ShowChans { get; set; }
        private void SliderChangeMethod(string channel)
        {
            /*
             1. 两次button 获取所有 当前需要显示的通道
             2. 存储显示的通道
             3. 和下一次进行判断
             */

            var list = info.mixers.Where(m => m.Name == channel)?.Select(p => p.chan).ToArray();
            if (list == null) return;

            // With a single chan, the previous ShowChans is sent with id 331, ShowChans becomes
            // every mixer's chan except ROUTING and BODY, and this channel is sent with id 332.
            if (list.Length == 1)
            {
                if (ShowChans != null)
                    SetMatrixState(info.currModel.paramList.Find(p => p.id == 331), ShowChans, Matrix);
                ShowChans = info.mixers.Where(m => m.Name != "ROUTING" && m.Name != "BODY").Select(p => p.chan).ToArray();
                //高级lvmixer显示 
                SetMatrixState(info.currModel.paramList.Find(p => p.id == 332), new string[] { channel }, Matrix);

            }
            else
            {
                SliderTiTime.Interval = 200;
                // Detaching before attaching keeps exactly one SliderTiemMethod handler however
                // many times this branch runs.
                SliderTiTime.Elapsed -= SliderTiemMethod;
                SliderTiTime.Elapsed += SliderTiemMethod;
                // Setting Enabled to false before Start restarts the 200 ms countdown if the timer
                // was already running.
                SliderTiTime.Enabled = false;
                SliderTiTime.Start();


                // The new list is sent first and then the previous ShowChans. ShowChans is
                // replaced afterwards, so the timer replays the new list unless another call
                // changes it first.
                SetMatrixState(info.currModel.paramList.Find(p => p.id == 331), list, Matrix);

                if (ShowChans != null)
                    SetMatrixState(info.currModel.paramList.Find(p => p.id == 331), ShowChans, Matrix);
                ShowChans = list;
            }
        }

        private void SliderTiemMethod(object sender, ElapsedEventArgs e)
        {
            // Stopping here makes each Start fire only once.
            SliderTiTime.Stop();
            if (ShowChans != null)
                SetMatrixState(info.currModel.paramList.Find(p => p.id == 331), ShowChans, Matrix);
        }

        /// <summary>
        /// For each name in inList missing from OutList, looks up the spList entries of that name
        /// with the opposite main type. If any of their SpName values is in OutList, the name
        /// counts as found. Names neither found nor covered by InCludeOf go to ApiHelper.SplitArry,
        /// with the row list for In and the column list otherwise.
        /// </summary>
        private void ParseStringArray(List<string> inList, List<string> OutList, Enum_Channel_Type channelType)
        {
            // dt starts as the SpName of inList[0]'s spList entry (null if there is none) and is
            // replaced by each later SpName that matches.
            var dt = info.spList.Find(dd => dd.Name == inList[0])?.SpName;

            foreach (var item in inList)
            {
                var j = OutList.IndexOf(item);
                var isFind = false;
                if (j == -1)
                {
                    var SpList = info.spList.Where(p => p.Name == item).ToList();
                    if (SpList == null)
                        continue;
                    // For In, it looks for ChannelType equal to Enum_Main_Type.Out; otherwise it
                    // looks for Enum_Main_Type.In.
                    var index = SpList.FindIndex(p => p.ChannelType == (channelType == Enum_Channel_Type.In ? (int)Enum_Main_Type.Out : (int)Enum_Main_Type.In));
                    if (index == -1)
                        continue;

                    foreach (var name in SpList[index].SpName)
                    {
                        var row = OutList.IndexOf(name);
                        if (row == -1)
                            continue;

                        isFind = true;
                        dt = SpList[index].SpName;
                        break;

                    }
                }
                if (InCludeOf(item, dt, channelType) || isFind == true)
                    continue;

                //分离arry
                if (channelType == Enum_Channel_Type.In)
                    Mconsole.Commom.ApiHelper.SplitArry(OutList, RowTitleList, new List<string>() { item });
                else
                    Mconsole.Commom.ApiHelper.SplitArry(OutList, ColumnTitleList, new List<string>() { item });
            }

        }



    }


}
