/*
 * Holds the state of one FIR module. It keeps device parameter objects (bypass, FIR parameters,
 * channel name, 64-bit name) next to UI values: the FIR data list, the curve and parameter models,
 * delay, taps, the import flag, the line brush, and the selection and line-visibility flags. Every
 * property is a plain get/set over a field or auto-property. Setting one raises no change
 * notification from this class and runs no checks.
 */
using DevOperate;
using Mconsole.Modules.Models.FIR;
using System.Collections.Generic;

namespace Mconsole.Modules.Models.FunctionModule
{
    /// <summary>
    /// 功放Fir模块实体类
    /// </summary>
    public class FIRModel : FunctionModelBase
    {
        ProBypass _bypasValue;
        FIRParam _FIRParamValue;
        ProChanel_Name_Set _chanel_Name;
        /// <summary>
        /// Backs FIRName, a ProName64Bit. It is separate from _firName, which backs the string
        /// FirName, and this class does not keep the two in step.
        /// </summary>
        ProName64Bit _friName;
        FIRChartModel _FirDataLineModel;
        FIRParamModel _firParamMode;
        /// <summary>
        /// Delay and taps are held as strings, and this class does no parsing or range checks on
        /// them.
        /// </summary>
        string _firDelay;
        bool _isImport;
        string _taps;
        string _firName;
        System.Windows.Media.Brush _lineBrush;
        bool _IsSelected;
        bool _isShowLine;

        public ProBypass BypassValue { get => _bypasValue; set => _bypasValue = value; }
        public FIRParam FIRParamValue { get => _FIRParamValue; set => _FIRParamValue = value; }
        public ProChanel_Name_Set Chanel_Name { get => _chanel_Name; set => _chanel_Name = value; }

        public ProName64Bit FIRName { get => _friName; set => _friName = value; }

        /// <summary>
        /// fir数据
        /// </summary>
        public List<FIRDataSet> FirData { get; set; }

        /// <summary>
        /// 曲线模块
        /// </summary>
        public FIRChartModel FirDataLineModel { get => _FirDataLineModel; set => _FirDataLineModel = value; }
        /// <summary>
        /// 参数
        /// </summary>
        public FIRParamModel FirParamMode { get => _firParamMode; set => _firParamMode = value; }
        /// <summary>
        /// 延时
        /// </summary>
        public string FirDelay { get => _firDelay; set => _firDelay = value; }
        /// <summary>
        /// 是否导入
        /// </summary>
        public bool IsImport { get => _isImport; set => _isImport = value; }
        /// <summary>
        /// 系数
        /// </summary>
        public string Taps { get => _taps; set => _taps = value; }
        /// <summary>
        /// fir名称
        /// </summary>
        public string FirName { get => _firName; set => _firName = value; }
        /// <summary>
        /// 绘图画笔
        /// </summary>
        public System.Windows.Media.Brush LineBrush { get => _lineBrush; set => _lineBrush = value; }
        /// <summary>
        /// 是否选中
        /// </summary>
        public bool IsSelected { get => _IsSelected; set => _IsSelected = value; }
        /// <summary>
        /// 是否显示线条
        /// </summary>
        public bool IsShowLine { get => _isShowLine; set => _isShowLine = value; }
    }
}
