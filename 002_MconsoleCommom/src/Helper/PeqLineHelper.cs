using System;
using DevOperate;
using AppHelper;
using AppHelper.Algorithm;
using AppHelper.Algorithm.EQAlgorithm;
using System.Linq;
namespace Mconsole.Commom.Helper
{
    /// <summary>
    /// Converts channel EQ, HPF and LPF settings into a frequency and amplitude curve.
    /// </summary>
    public class PeqLineHelper
    {
        public static Tuple<double[], double[]> MakePeqLine(ProPeq[] peqs, ProHlpf hpf, ProHlpf lpf, uint Sample, uint chartPointNum)
        {
            tHlpfParam[] hlps = null;
            tEqParam[] peqlist = null;
            ResetEQAndHLP(peqs, hpf, lpf, ref hlps, ref peqlist);

            EQAlgorithm.GetFilterCurveFromHLPFandEQParam(hlps, peqlist, Sample, chartPointNum, out double[] frequency_g_Freal, out double[] frequency_g_Fb, out double[] frequency_g_A);

            // Returns frequencies and amplitudes. The Fb output is discarded.
            return new Tuple<double[], double[]>(frequency_g_Freal, frequency_g_A);
        }
        public static Tuple<double[], double[]> MakePeqLine(ProPeq[] peqs, ProHlpf hpf, ProHlpf lpf, uint Sample, uint chartPointNum,bool allBypass)
        {
            tHlpfParam[] hlps = null;
            tEqParam[] peqlist = null;
            ResetEQAndHLP(peqs, hpf, lpf, ref hlps, ref peqlist, allBypass);

            EQAlgorithm.GetFilterCurveFromHLPFandEQParam(hlps, peqlist, Sample, chartPointNum, out double[] frequency_g_Freal, out double[] frequency_g_Fb, out double[] frequency_g_A);

            return new Tuple<double[], double[]>(frequency_g_Freal, frequency_g_A);
        }

        /// <summary>
        /// When hpf is not null, lpf must not be null either. peqs needs at least 16 entries.
        /// </summary>
        private static void ResetEQAndHLP(ProPeq[] peqs, ProHlpf hpf, ProHlpf lpf, ref tHlpfParam[] hlps, ref tEqParam[] peqlist)
        {
            if (hpf == null)
            {
                hlps = null;
            }
            else
            {
                hlps = new tHlpfParam[] {
                    new tHlpfParam()
                    {
                        Freq_Hz= hpf.IDFrequency,//截止频率
                        Gain_db=0,//Gain固定为0
                        Type=(DevOperate.API.Enum_HlpfType)hpf.OrgType,//滤波器类型
                        Order=hpf.Order,//阶数3
                        Bypass =hpf.IDBPS == (int)DevOperate.API.Enum_BypassType.开?false:true // (true旁通，false不通)
                    },
                    new tHlpfParam()
                    {
                        Freq_Hz= lpf.IDFrequency,//截止频率
                        Gain_db=0,//Gain固定为0
                        Type=(DevOperate.API.Enum_HlpfType)lpf.OrgType,//滤波器类型
                        Order=lpf.Order,//阶数3
                        Bypass = lpf.IDBPS == (int)DevOperate.API.Enum_BypassType.开?false:true // (true旁通，false不通)
                    }
                };
            }
            if (peqs == null)
            {
                peqlist = null;
            }
            else
            {
                for (int i = 0; i < 16; i++)
                {//ProPeq变换tEqParam
                    // Bypassed bands are set to 0 dB, Q 1 and 1000 Hz so they add a flat response.
                    // This changes the caller's objects.
                    if (peqs[i].BPS == 1)
                    {//此EQ使用
                        peqs[i].G = 0;
                        peqs[i].Q = 1;
                        peqs[i].F = 1000;
                    }
                }
                peqlist = new tEqParam[] {
                peqs[0].TrueEq,
                peqs[1].TrueEq,
                peqs[2].TrueEq,
                peqs[3].TrueEq,
                peqs[4].TrueEq,
                peqs[5].TrueEq,
                peqs[6].TrueEq,
                peqs[7].TrueEq,
                peqs[8].TrueEq,
                peqs[9].TrueEq,
                peqs[10].TrueEq,
                peqs[11].TrueEq,
                peqs[12].TrueEq,
                peqs[13].TrueEq,
                peqs[14].TrueEq,
                peqs[15].TrueEq
            };
            }
        }
        private static void ResetEQAndHLP(ProPeq[] peqs, ProHlpf hpf, ProHlpf lpf, ref tHlpfParam[] hlps, ref tEqParam[] peqlist, bool allBypass)
        {
            if (hpf == null)
            {
                hlps = null;
            }
            else
            {
                hlps = new tHlpfParam[] {
                    new tHlpfParam()
                    {
                        Freq_Hz= hpf.IDFrequency,//截止频率
                        Gain_db=0,//Gain固定为0
                        Type=(DevOperate.API.Enum_HlpfType)hpf.OrgType,//滤波器类型
                        Order=hpf.Order,//阶数3
                        Bypass = hpf.IDBPS == (int)DevOperate.API.Enum_BypassType.开?false:true // (true旁通，false不通)
                    },
                    new tHlpfParam()
                    {
                        Freq_Hz= lpf.IDFrequency,//截止频率
                        Gain_db=0,//Gain固定为0
                        Type=(DevOperate.API.Enum_HlpfType)lpf.OrgType,//滤波器类型
                        Order=lpf.Order,//阶数3
                        Bypass = lpf.IDBPS == (int)DevOperate.API.Enum_BypassType.开?false:true // (true旁通，false不通)
                    }
                };
            }
            if (peqs == null)
            {
                peqlist = null;
            }
            else
            {
                // allBypass sets BPS on every caller object, not only on the first 16, so the
                // whole EQ section draws flat.
                if (allBypass)
                    peqs.ToList().ForEach(x => x.BPS = 1); //全旁通
                for (int i = 0; i < 16; i++)
                {//ProPeq变换tEqParam
                    if (peqs[i].BPS == 1)
                    {//此EQ使用
                        peqs[i].G = 0;
                        peqs[i].Q = 1;
                        peqs[i].F = 1000;
                    }
                }
                peqlist = new tEqParam[] {
                    peqs[0].TrueEq,
                    peqs[1].TrueEq,
                    peqs[2].TrueEq,
                    peqs[3].TrueEq,
                    peqs[4].TrueEq,
                    peqs[5].TrueEq,
                    peqs[6].TrueEq,
                    peqs[7].TrueEq,
                    peqs[8].TrueEq,
                    peqs[9].TrueEq,
                    peqs[10].TrueEq,
                    peqs[11].TrueEq,
                    peqs[12].TrueEq,
                    peqs[13].TrueEq,
                    peqs[14].TrueEq,
                    peqs[15].TrueEq
                };
            }
        }
    }
}
