/*
 * Computes the frequency response curve of a channel's 16 PEQ bands together with its high-pass
 * and low-pass filters, using EQAlgorithm.GetFilterCurveFromHLPFandEQParam. Both MakePeqLine
 * overloads first convert the device parameters through a matching ResetEQAndHLP; the allBypass
 * overload also sets Bypass to 1 on each band. The conversion writes into the ProPeq objects it is
 * given: bypassed bands are set to Gain 0, Q 1 and Fc 1000. The caller's band data is therefore
 * changed by drawing a curve.
 */
using System;
using DevOperate;
using AppHelper;
using AppHelper.Algorithm;
using static AppHelper.Algorithm.EQAlgorithm;
using System.Linq;
namespace Mconsole.Commom.Helper
{
    public class PeqLineHelper
    {
        public static Tuple<double[], double[]> MakePeqLine(ProPeq[] peqs, ProHlpf hpf, ProHlpf lpf, uint Sample, uint chartPointNum)
        {
            tHlpfParam[] hlps = null;
            tEqParam[] peqlist = null;
            ResetEQAndHLP(peqs, hpf, lpf, ref hlps, ref peqlist);

            // Of the three outputs, only the real frequencies (Item1) and the amplitudes (Item2)
            // go into the returned tuple.
            EQAlgorithm.GetFilterCurveFromHLPFandEQParam(hlps, peqlist, Sample, chartPointNum, out double[] frequency_g_Freal, out double[] frequency_g_Fb, out double[] frequency_g_A);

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

        private static void ResetEQAndHLP(ProPeq[] peqs, ProHlpf hpf, ProHlpf lpf, ref tHlpfParam[] hlps, ref tEqParam[] peqlist)
        {
            // A null hpf means no crossover filters at all, even when lpf is given. When hpf is
            // set, lpf must not be null, since ToHlpf reads it.
            if (hpf == null)
            {
                hlps = null;
            }
            else
            {
                hlps = new tHlpfParam[] {
                    ToHlpf(hpf, HlpfPassKind.ENUM_HPF),
                    ToHlpf(lpf, HlpfPassKind.ENUM_LPF)
                };
            }
            if (peqs == null)
            {
                peqlist = null;
            }
            else
            {
                // peqs must hold at least 16 bands, and bands after the 16th are ignored. For
                // example, a band with Bypass 1, Gain 6 and Fc 250 becomes Gain 0, Q 1, Fc 1000
                // and stays flagged bypassed.
                for (int i = 0; i < 16; i++)
                {//ProPeq变换tEqParam
                    if (peqs[i].Peq.Bypass == 1)
                    {//此EQ使用
                        peqs[i].Peq.Gain = 0;
                        peqs[i].Peq.Q = 1;
                        peqs[i].Peq.Fc = 1000;
                    }
                }
                peqlist = new tEqParam[] {
                ToEq(peqs[0]),
                ToEq(peqs[1]),
                ToEq(peqs[2]),
                ToEq(peqs[3]),
                ToEq(peqs[4]),
                ToEq(peqs[5]),
                ToEq(peqs[6]),
                ToEq(peqs[7]),
                ToEq(peqs[8]),
                ToEq(peqs[9]),
                ToEq(peqs[10]),
                ToEq(peqs[11]),
                ToEq(peqs[12]),
                ToEq(peqs[13]),
                ToEq(peqs[14]),
                ToEq(peqs[15])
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
                    ToHlpf(hpf, HlpfPassKind.ENUM_HPF),
                    ToHlpf(lpf, HlpfPassKind.ENUM_LPF)
                };
            }
            if (peqs == null)
            {
                peqlist = null;
            }
            else
            {
                // Bypass is set to 1 on each band before the flattening loop below runs.
                if (allBypass)
                    peqs.ToList().ForEach(x => x.Peq.Bypass = 1); //全旁通
                // Same flattening as the overload without allBypass, applied to bands 0 to 15.
                for (int i = 0; i < 16; i++)
                {//ProPeq变换tEqParam
                    if (peqs[i].Peq.Bypass == 1)
                    {//此EQ使用
                        peqs[i].Peq.Gain = 0;
                        peqs[i].Peq.Q = 1;
                        peqs[i].Peq.Fc = 1000;
                    }
                }
                peqlist = new tEqParam[] {
                    ToEq(peqs[0]),
                    ToEq(peqs[1]),
                    ToEq(peqs[2]),
                    ToEq(peqs[3]),
                    ToEq(peqs[4]),
                    ToEq(peqs[5]),
                    ToEq(peqs[6]),
                    ToEq(peqs[7]),
                    ToEq(peqs[8]),
                    ToEq(peqs[9]),
                    ToEq(peqs[10]),
                    ToEq(peqs[11]),
                    ToEq(peqs[12]),
                    ToEq(peqs[13]),
                    ToEq(peqs[14]),
                    ToEq(peqs[15])
                };
            }
        }
    
        /// <summary>
        /// A band of the device's PEQ as the EQ algorithm takes it.
        /// </summary>
        private static tEqParam ToEq(ProPeq peq)
        {
            // Only a Bypass value of exactly 1 marks the band bypassed; any other value counts as
            // active.
            return new tEqParam(peq.Peq.Type, peq.Peq.Fc, peq.Peq.Gain, peq.Peq.Q) { bypass = peq.Peq.Bypass == 1 };
        }

        /// <summary>
        /// A crossover filter of the device as the EQ algorithm takes it; Type is the slope's approximation.
        /// </summary>
        private static tHlpfParam ToHlpf(ProHlpf hlpf, HlpfPassKind kind)
        {
            // Crossover gain is passed as 0. The device's Hlpf.Type is cast directly, so its codes
            // must equal HlpfApproximation's numeric values.
            return new tHlpfParam(kind, hlpf.Hlpf.Fc, 0) { filterType = (HlpfApproximation)hlpf.Hlpf.Type, bypass = hlpf.Hlpf.Bypass == 1 };
        }
    }
}
