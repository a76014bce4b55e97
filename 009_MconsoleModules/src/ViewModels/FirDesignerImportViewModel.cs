/*
 * Loads speaker and target response files and feeds their magnitude and phase curves to the FIR
 * production view model; Enum_ImportType.Primal selects the speaker and Second the target
 * throughout. Import_Method asks for a file, records its path and name in the common data store,
 * and calls Load_Method, which reads the file into tables bound through their default views and
 * then calls DefaultData. DefaultData rebuilds each side from the common data store: it parses the
 * stored data as JSON, takes the stored file name and magnitude offset, and pushes an offset
 * magnitude curve and an unshifted phase curve. Speaker imports also copy the file's bytes into
 * DesignData.EQ and report a size check through the designer's FIRProduce.
 */
using AppHelper;
using DevOperate;
using Microsoft.Win32;
using Mconsole.Commom;
using Mconsole.Commom.Extends;
using Mconsole.Commom.MVVM;
using Mconsole.Commom.Tool;
using Mconsole.Modules.Models;
using Mconsole.Modules.Models.FIR;
using Mconsole.Modules.Tool;
using Prism.Commands;
using Prism.Regions;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Documents;

namespace Mconsole.Modules.ViewModels
{
    public partial class FirDesignerImportViewModel : DesignePageBase
    {
        /// <summary>
        /// 扬声器幅频数据 2020-03-30
        /// </summary>
        public List<FIRImportModel> ImportSperkerData { get; set; } = null;
         
        /// <summary>
        /// 目标扬声器幅频数据 2020-03-30
        /// </summary>
        public List<FIRImportModel> ImportSperker_TargetData { get; set; } = null;
        /// <summary>
        /// 根据Offset 计算后的值 2020-03-30
        /// </summary>
        public float MagOffset { get; set; } = 0;
        /// <summary>
        /// Mag Offset的值 2020-03-31
        /// </summary>
        public float MagOffsetVaule
        {
            get
            {
                // Recomputed on every read from the stored DisplayOffset: MagOffset scaled by a
                // hundredth of it and rounded to one decimal, halves away from zero. For example
                // MagOffset 50 with DisplayOffset 12 gives 50 × 0.01 × 12 = 6.0, and -35 with 10
                // gives -3.5.
                return (float)Math.Round(this.MagOffset * 0.01 * Convert.ToSingle(ContentLoadHelper.GetCommonData().DisplayOffset), 1, MidpointRounding.AwayFromZero);
            }
        }
        /// <summary>
        /// mag offset打开关闭 2020-03-31
        /// </summary>
        public bool IsMagON { get; set; } = true;
        /// <summary>
        /// 当前导入SPEAKER文件名 2020-04-07
        /// </summary>
        public string FileName { get; set; } = null;
        /// <summary>
        /// 根据Offset 计算后的值 2020-03-30
        /// </summary>
        public float MagOffset_Target { get; set; } = 0;
        /// <summary>
        /// Mag offset target 2020-03-31
        /// </summary>
        public float MagOffsetVaule_Target
        {
            get
            {
                // Same scaling as MagOffsetVaule, applied to the target's offset, so a change of
                // DisplayOffset shifts both curves alike.
                return (float)Math.Round(this.MagOffset_Target * 0.01 * Convert.ToSingle(ContentLoadHelper.GetCommonData().DisplayOffset), 1, MidpointRounding.AwayFromZero);
            }
        }
        /// <summary>
        /// mag offset target 2020-03-31
        /// </summary>
        public bool IsMagON_Target { get; set; } = true;
        /// <summary>
        /// 当前导入TARGET文件名 2020-04-07
        /// </summary>
        public string FileName_Target { get; set; } = null;
        /// <summary>
        /// Mag Or 对应订阅的图表信息改变 2020-04-26
        /// </summary>
        public bool IsMag { get; set; } = true;
        /// <summary>
        /// phase Or对应订阅的图表信息改变 2020-04-26

        /// </summary>
        public bool IsPhase { get; set; } = true;



        /// <summary>
        /// 检测是否正确导入 2020-03-31
        /// </summary>
        public DelegateCommand<string> CheckCommand { get; } = null;
        private void ExecuteCheck(string param)
        {

        }
        /// <summary>
        /// 文件的目标是否显线 2020-03-26
        /// </summary>
        /// <param name="key"></param>
        public override void LineShow_Click(string key)
        {
            // Each of the three import buttons reloads the speaker side from the common data
            // store, replacing its current curves; any other key does nothing.
            switch (key)
            {
                case "ImportInitButton":
                case "ImportNewButton":
                case "ImportIncButton":
                    this.DefaultData(Enum_ImportType.Primal);
                    break;
            }
        }
        /// <summary>
        /// 文件的目标是否显线 2020-03-31
        /// </summary>
        /// <param name="key"></param>
        public override void Function_Click(string key)
        {
            // btn_InitTarget and btn_Speaker both reread the speaker file already recorded in the
            // store without a dialog, while btn_Import asks for a new speaker file; no key here
            // reaches the target import.
            switch (key)
            {
                case "btn_InitTarget":
                case "btn_Speaker":
                    this.Load_Method(Enum_ImportType.Primal);
                    break;
                case "btn_Import":
                    this.Import_Method(Enum_ImportType.Primal);
                    break;
            }
        }
        /// <summary>
        /// 文件的目标是否显线 2020-03-26
        /// </summary>
        /// <param name="key"></param>
        public override void TargetLineShow_Click(string key)
        {
            // Same three keys as LineShow_Click, but they reload the target side.
            switch (key)
            {
                case "ImportInitButton":
                case "ImportNewButton":
                case "ImportIncButton":
                    this.DefaultData(Enum_ImportType.Second);
                    break;
            }
        }
        /// <summary>
        /// 更新数据 2020-03-26
        /// </summary>
        public override void UpdateData()
        {
            //清楚数据导入每次导入都需要重新加载默认数据
            this.DefaultData(Enum_ImportType.Primal);
            // Both sides are rebuilt, speaker first; the designer calls this each time its data
            // tab is chosen, so the curves follow the common data store rather than earlier
            // in-memory state.
            this.DefaultData(Enum_ImportType.Second);

        }
        /// <summary>
        /// 清除数据（翻译表格清除）弃用 2020-03-27
        /// </summary>
        /// <param name="type"></param>
        private void Clear_Method(Enum_ImportType type)
        {
        }
        /// <summary>
        /// 加载默认数据 2020-03-30
        /// </summary>
        /// <param name="type"></param>
        private void DefaultData(Enum_ImportType type)
        {
            // Each branch overwrites that side's data, name, offset and curves from the common
            // data store, so calling it twice gives the same result as once.
            switch (type)
            {
                case Enum_ImportType.Primal:
                    ImportSperkerData = JsonHelpers.JsonToModel<List<FIRImportModel>>(ContentLoadHelper.GetCommonData().SpeakerData);
                    FileName = ContentLoadHelper.GetCommonData().SpeakerDataName;
                    MagOffset = ContentLoadHelper.GetCommonData().MagnitudeOffset;//获得展示幅频Offset值
                    // lastMagOffset starts equal to the loaded offset, so both hold the same value
                    // right after a reload.
                    lastMagOffset = ContentLoadHelper.GetCommonData().MagnitudeOffset;
                    // DesignData must already be set here, since this branch writes to it without
                    // a null check.
                    DesignData.MagOffset = MagOffset;
                    if (MagOffset == 0)
                    {
                        this.SrcSpeakerMagChange(GetDataPoint(Enum_FIRLineType.Magnitude, ImportSperkerData, MagOffsetVaule));
                    }
                    else
                    {

                        // An offset of 0 draws the unshifted speaker magnitude curve.
                        this.SrcSpeakerMagChange(GetDataPoint(Enum_FIRLineType.Magnitude, ImportSperkerData, MagOffsetVaule));
                    }
                    // The phase curve gets no offset; the converted list is kept in
                    // SrcSpeakerPhase and then pushed.
                    SrcSpeakerPhase = ConvertFIRModel.FirLineItemAddable(GetDataPoint(Enum_FIRLineType.Phase, ImportSperkerData));
                    this.SrcSpeakerPhaseChange(SrcSpeakerPhase);

                    break;
                case Enum_ImportType.Second:
                    // Target data is parsed from the stored JSON on every call.
                    {
                        ImportSperker_TargetData = JsonHelpers.JsonToModel<List<FIRImportModel>>(ContentLoadHelper.GetCommonData().Target);
                    }
                    FileName_Target = ContentLoadHelper.GetCommonData().TargetName;
                    MagOffset_Target = ContentLoadHelper.GetCommonData().Target_MagnitudeOffset;
                    lastMagOffset_Target = ContentLoadHelper.GetCommonData().Target_MagnitudeOffset;
                    // The target offset goes to DesignData2, while the speaker branch writes
                    // DesignData; DesignData2 must be set before this runs.
                    DesignData2.MagOffset = MagOffset_Target;
                    if (MagOffset_Target == 0)
                    {
                        // As with the speaker, a target offset of 0 draws the unshifted target
                        // magnitude line.
                        this.SrcSpeakerMagChange_Target(GetDataPoint(Enum_FIRLineType.Magnitude, ImportSperker_TargetData, MagOffsetVaule_Target));
                    }
                    else
                    {
                        this.SrcSpeakerMagChange_Target(GetDataPoint(Enum_FIRLineType.Magnitude, ImportSperker_TargetData, MagOffsetVaule_Target));
                    }
                    // Target phase is handled like the speaker's: no offset, kept in
                    // SrcSpeakerPhase_Target, then pushed.
                    SrcSpeakerPhase_Target = ConvertFIRModel.FirLineItemAddable(GetDataPoint(Enum_FIRLineType.Phase, ImportSperker_TargetData));
                    this.SrcSpeakerPhaseChange_Target(SrcSpeakerPhase_Target);

                    break;
            }
        }
        /// <summary>
        /// 关闭初始曲线的显示 2020-03-30
        /// </summary>
        public void ChartLineShow()
        {
            this.FIRChart.IsShowInit = false;
        }
        /// <summary>
        /// 用户导入数据的不同选项 2020-03-26
        /// </summary>
        /// <param name="type"></param>
        private void Import_Method(Enum_ImportType type)
        {
            // DesignData is created with default parameters on first use, before the dialog, so it
            // exists even if the user cancels.
            if (DesignData == null)
            {
                DesignData = DefaultEQParas.CreateDefaultDtoData();
            }
            // The dialog title is the enum name, so Primal or Second tells the user which side is
            // being imported; only .txt files are listed.
            OpenFileDialog ofd = new OpenFileDialog()
            {
                Title = $"{type.ToString()}---",
                Filter = "Txt数据源(txt)|*.txt"
            };
            // Cancelling leaves the stored path, name and curves untouched.
            if (ofd.ShowDialog() == false)
            {
                return;
            }
            switch (type)
            {
                case Enum_ImportType.Primal:
                    string cur_fileName = ofd.FileName;//当前地址至FirFilter.pgeq
                    // The full path is stored for reading and SafeFileName, the name without its
                    // folder, for display; Load_Method then reads from the stored path.
                    ContentLoadHelper.SetCommonData("SpeakerData", cur_fileName);
                    ContentLoadHelper.SetCommonData("SpeakerDataName", ofd.SafeFileName);
                    Load_Method(Enum_ImportType.Primal);
                    ((App)System.Windows.Application.Current).TarMess.TargetFilePath = cur_fileName;
                    // The same byte list read from the file is assigned to CurDevRel.CheckFile and
                    // DesignData.EQ in one chained assignment, after Load_Method has already run.
                    this.CurDevRel.CheckFile = DesignData.EQ = EPFile.GetBytsListFromFile(((App)System.Windows.Application.Current).TarMess.TargetFilePath);
                    // The check passes only when DesignData serialises to exactly 4097 bytes. This
                    // is measured after DesignData.EQ is replaced by the file bytes.
                    int i = BytesHelpers.Base2.GetListByte(DesignData).Count;
                    // DesinerVM and its FIRProduce must be set before a speaker import, as the
                    // check result is shown through them.
                    DesinerVM.FIRProduce.ShowCheckResult(i == 4097);
                    // Marks the related device info as coming from the FIR init source once the
                    // speaker file is in place.
                    this.CurDevRel.Source = ViewModelSource.FirInit;
                    break;
                case Enum_ImportType.Second:
                    cur_fileName = ofd.FileName;
                    // A target import only records path and name and reloads; unlike the speaker,
                    // it touches neither DesignData nor the size check.
                    ContentLoadHelper.SetCommonData("Target", cur_fileName);
                    ContentLoadHelper.SetCommonData("TargetName", ofd.SafeFileName);
                    Load_Method(Enum_ImportType.Second);
                    break;
                default:
                    break;
            }

        }
        /// <summary>
        /// 加载文件选项相关 2020-03-26
        /// </summary>
        /// <param name="type"></param>
        private void Load_Method(Enum_ImportType type)
        {
            try
            {
                Tuple<bool, DataTable> front = null;
                switch (type)
                {
                    case Enum_ImportType.Primal:
                        // Reads the speaker file from the path in the store; Item2 of the tuple is
                        // the table, and the error flag in Item1 is not looked at.
                        front = ReadSpeakerDataTxt(ContentLoadHelper.GetCommonData().SpeakerData);
                        // Each speaker load replaces the table outright, and Dr_Speaker is its
                        // default view for the grid binding.
                        Dt_Speaker = front.Item2;
                        foreach (DataColumn column in Dt_Speaker.Columns)
                        {
                            // Column names from every load, speaker or target, go into the one
                            // _dicColumnsName collection.
                            this._dicColumnsName.Add(column.ColumnName);
                        }
                        Dr_Speaker = Dt_Speaker.DefaultView;
                        break;
                    case Enum_ImportType.Second:
                        front = ReadSpeakerDataTxt(ContentLoadHelper.GetCommonData().Target);
                        // Target loads accumulate: the first read becomes Dt_Speaker_First and
                        // later reads are merged into it with DataTable.Merge instead of replacing
                        // it.
                        if (Dt_Speaker_First == null) this.Dt_Speaker_First = front.Item2;
                        else Dt_Speaker_First.Merge(front.Item2);
                        Dr_Speaker_First = Dt_Speaker_First.DefaultView;//设置表格R对应的绑定RuleTable
                        foreach (DataColumn column in Dt_Speaker_First.Columns)
                        {
                            this._dicColumnsName.Add(column.ColumnName);
                        }
                        break;
                    default:
                        break;
                }

            }
            catch (Exception ex)
            {
            }
            // Runs after the try block whether or not reading threw, since any exception is caught
            // and ignored, so the curves are still rebuilt from the common data store.
            DefaultData(type);
        }
        /// <summary>
        /// Resends the speaker magnitude with the current MagOffset and copies that offset into
        /// DesignData when it exists; unlike DefaultData it rereads nothing from the store.
        /// </summary>
        private void ChangeOffsetUpdataLine()
        {
            // This is always sent with the offset applied, even when it is 0, as DefaultData does.
            SrcSpeakerMagChange(GetDataPoint(Enum_FIRLineType.Magnitude, ImportSperkerData, MagOffsetVaule));
            if (DesignData != null)
                DesignData.MagOffset = MagOffset;
        }
        /// <summary>
        /// Target counterpart of ChangeOffsetUpdataLine, writing the target offset into
        /// DesignData2.
        /// </summary>
        private void ChangeOffsetUpdataLine_Target()
        {
            SrcSpeakerMagChange_Target(GetDataPoint(Enum_FIRLineType.Magnitude, ImportSperker_TargetData, MagOffsetVaule_Target));
            if (DesignData2 != null)
                DesignData2.MagOffset = MagOffset_Target;
        }

        /// <summary>
        /// Speaker 的幅频更改的数据绑定 2020-04-07
        /// </summary>
        /// <param name="list"></param>
        private void SrcSpeakerMagChange(List<FirLineItem> list)
        {
            // Each of these four senders raises a property change on FIRProduce for one curve;
            // while FIRProduce is null the curve is dropped, not queued.
            if (this.FIRProduce != null)
            {
                this.FIRProduce.PropertyChanged(x => x.SrcSpeakerMagnitude, list);
            }
        }
        /// <summary>
        /// Speaker 的Phase更改的数据绑定 2020-04-07
        /// </summary>
        /// <param name="list"></param>
        private void SrcSpeakerPhaseChange(List<FirLineItem> list)
        {
            if (this.FIRProduce != null)
            {
                this.FIRProduce.PropertyChanged(x => x.SrcSpeakerPhase, list);
            }
        }
        /// <summary>
        /// Target的幅频绑定改变 2020-04-07
        /// </summary>
        /// <param name="list"></param>
        private void SrcSpeakerMagChange_Target(List<FirLineItem> list)
        {
            if (this.FIRProduce != null)
            {
                this.FIRProduce.PropertyChanged(x => x.SrcSpeakerMagnitude_Target, list);
            }
        }
        /// <summary>
        /// Target的相频绑定改变 2020-04-07
        /// </summary>
        /// <param name="list"></param>
        private void SrcSpeakerPhaseChange_Target(List<FirLineItem> list)
        {
            if (this.FIRProduce != null)
            {
                this.FIRProduce.PropertyChanged(x => x.SrcSpeakerPhase_Target, list);
            }
        }
        /// <summary>
        /// 获取幅频和相频的转换数据 2020-03-30
        /// </summary>
        /// <param name="lineTpe"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public List<FirLineItem> GetDataPoint(Enum_FIRLineType lineTpe, List<FIRImportModel> data)
        {
            return null;
        }
        /// <summary>
        /// 获取带offset的幅频和相频的转换数据 2020-03-30
        /// </summary>
        /// <param name="lineTpe"></param>
        /// <param name="data"></param>
        /// <param name="offset"></param>
        public List<FirLineItem> GetDataPoint(Enum_FIRLineType lineTpe, List<FIRImportModel> data, float offset)
        {
            return null;
        }
        /// <summary>
        /// 根据不同的项目统一为一种频率表现形式(log,均值，绝对差之和) 要求小数点后不超过17位
        /// </summary>
        /// <param name="len"></param>
        /// <param name="FS"></param>
        /// <param name="Fmax"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public float[] GetFreqArray(int len, double FS, int Fmax = 20000, int type = 1)
        {
            return null;
        }
        /// <summary>
        /// 依据字符串生成一个标准流 2020-03-30
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        private StreamReader ConvertStringToStreamReader(string input)
        {
            return null;
        }
        /// <summary>
        /// 表格数据读取，转化为标准模式 2020-03-26
        /// </summary>
        /// <param name="path"></param>
        /// <returns>第一个返回是否有严重错误，false代表没有</returns>
        public Tuple<bool, DataTable> ReadSpeakerDataTxt(string path)
        {
            return null;
        }
        /// <summary>
        /// 处理Txt文件 行数据 2020-03-26
        /// </summary>
        /// <param name="streamReader"></param>
        /// <returns></returns>
        public Tuple<bool, DataTable> ReaderToSpeakerDataTable(StreamReader streamReader)
        {
            return null;
        }
        /// <summary>
        /// 导入 2020-03-30
        /// </summary>
        /// <param name="streamReader"></param>
        /// <returns></returns>
        public DataTable ReaderToSpeakerDataTables(StreamReader streamReader)
        {
            return null;
        }
        /// <summary>
        /// 将标准的txt内容加入到csv文件 2020-03-26
        /// </summary>
        /// <param name="data"></param>
        public void AddImportSpeaker(DataTable dataTable, string[] data, int FrequencyIndex, int MagnitudeIndex, int PhaseIndex, ref double maxMag, ref bool isWarning, ref double count)
        {

        }

    }
}
