using DevOperate;
using AppHelper.Algorithm;
using Hlp = DevOperate.Hlpf;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace Mconsole.Commom.Helper
{
    /// <summary>
    /// Wrappers for the native filter libraries and FIR coefficient helpers.
    /// </summary>
    public class FirHelper
    {
        /// <summary>
        /// The native call writes pixel values, starting at y_Out, so the buffer behind y_Out must
        /// hold at least pixel floats.
        /// </summary>
        [DllImport("filter.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void FilterCurve(Peq[] peq, int peq_size,Hlp[] hlp,int hlp_size,ref float y_Out,int  pixel);//导入滤波器模块的DLL动态链接库(单声道)
        
        [DllImport("filter.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void FilterPhaseCurve(Peq[] peq, int peq_size, Hlp[] hlp, int hlp_size, ref float y_Out, int pixel);//相位
        #region 转化argument文件调用API
        /// <summary>
        /// Returns a pointer to memory owned by the native library. It is read by mathfirAsync.
        /// </summary>
        [DllImport("MagAndPhToFir.dll",CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr mathfir(int taps,double[] magnitude, double[] phase,int windowType,float alt);//计算taps的FIR系数

        #endregion
        /// <summary>
        /// 获取FIR数字滤波数据，返回一个浮点型数组，数组值范围（-1.0f ~ 1.0f）
        /// </summary>
        /// <param name="dm"></param>
        /// <param name="chan"></param>
        /// <param name="chanType"></param>
        /// <returns></returns>
        public static float[] GetFirData(DevMess dm, string chan, Enum_Channel_Type chanType)
        {//获取FIR数字滤波数据，返回一个数组
            // Callers always get 256 values. If nothing fills them, they stay zero.
            float[] data = new float[256];
            GetFirFromArray(dm, chan, chanType, data);
            return data;
        }
        /// <summary>
        /// 导入FIR滤波器系数，当输出参数data填入有效数据时才能，才能推入设备
        /// 需要手动调用GetFirToArray方法，将设置放入传入的参数
        /// </summary>
        /// <param name="dm"></param>
        /// <param name="chan"></param>
        /// <param name="chanType"></param>
        /// <param name="data"></param>
        public static void GetFirFromArray(DevMess dm, string chan, Enum_Channel_Type chanType, float[] data)
        {/*改为手动将设置放入传入的参数实现*/
            // Channels with no FIR coefficients leave data untouched; the chunks fill it in order.
            var curdev = FirDataOf(dm, chanType, create: false);
            if (curdev == null || !curdev.TryGetValue(chan, out List<FIRDataSet> chunks))
                return;
            int i = 0;
            foreach (float v in chunks.OrderBy(c => c.ChunkNo).SelectMany(c => c.Data ?? new float[0]).Take(data.Length))
                data[i++] = v;
        }
        /// <summary>
        /// Keeps the coefficients a channel is given (an EQ preset used on it), which GetFirData then reads.
        /// </summary>
        public static void SetFirData(DevMess dm, string chan, Enum_Channel_Type chanType, float[] data)
        {
            var curdev = FirDataOf(dm, chanType, create: true);
            if (curdev != null)
                curdev[chan] = new List<FIRDataSet> { new FIRDataSet { Channel = byte.TryParse(chan, out byte c) ? c : (byte)0, Data = data } };
        }
        /// <summary>
        /// Fir阶参数组装与导出
        /// </summary>
        /// <param name="dm">一个性能,需要从性能对象中获取数据</param>
        /// <param name="chan">通道号(1或者L)</param>
        /// <param name="N">fir阶数</param>
        /// <param name="filterType">0无效,1LP,2HP,3BP,4BS</param>
        /// <param name="lowFreq">低边频率200~50000(单位HZ)</param>
        /// <param name="highFreq">高边频率200~50000(单位HZ)</param>
        /// <param name="winType">1或者2,1:Kaiser窗 2:Hamming窗,默认2</param>
        /// <param name="bandStopAs">窗函数参数,默认0.5</param>
        /// <param name="fc">采样率,默认48000HZ</param>
        public static void Firwin(DevMess dm, string chan, Enum_Channel_Type chanType, int n, ushort filterType, uint lowFreq, uint highFreq, ushort winType, ushort bandStopAs,int fc)
        {
            var curdev = FirDataOf(dm, chanType, create: true);
            if (curdev == null || filterType == 0)
                return;
            FirGenerate.SampleRate = fc;
            float[] taps = FirGenerate.Firwin(n, filterType - 1, lowFreq, highFreq, winType == 1 ? FirGenerate.KAISER : FirGenerate.HANMMING, bandStopAs);
            curdev[chan] = new List<FIRDataSet> { new FIRDataSet { Channel = byte.TryParse(chan, out byte c) ? c : (byte)0, Data = taps } };
        }

        /// <summary>
        /// The device's FIR coefficients of a channel type (input or speaker FIR), per channel.
        /// </summary>
        private static Dictionary<string, List<FIRDataSet>> FirDataOf(DevMess dm, Enum_Channel_Type chanType, bool create)
        {
            if (chanType == Enum_Channel_Type.In)
                return create ? dm.FirData_In ??= new Dictionary<string, List<FIRDataSet>>() : dm.FirData_In;
            if (chanType == Enum_Channel_Type.FIRHPF && create)
                dm.FirData_Spk_Clone ??= new Dictionary<string, List<FIRDataSet>>();
            return dm.Get_FIRData_For_Type(chanType);
        }
        //此功能为了解析MagAndPhagse
        public static double[] mathfirAsync(int taps, double[] magnitude, double[] phase, int windowType, float alt)
        {//计算taps的FIR系数
            // Reads taps 32-bit integers from the native result and widens each to double. The
            // values are not scaled.
            var re = mathfir(taps, magnitude, phase, windowType, alt);
            int[] re_i = new int[taps];
            Marshal.Copy(re,re_i, 0, taps);
            var re_d = re_i.Select(x => (double)x).ToArray();
            return re_d;
        }
    }
}
