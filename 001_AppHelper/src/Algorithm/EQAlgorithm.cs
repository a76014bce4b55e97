/*
 * Computes the combined frequency response of a chain of equalizer bands and crossover (high-pass
 * or low-pass) filters on a grid of frequencies. FilterCurve is the entry point. It turns each
 * non-bypassed band in EqParams into one biquad through Eqparam2BiquadCoeff, and each crossover in
 * HlpfParams into a cascade of biquads through HlpfParam2Coeff. The response of every section from
 * biquad_freqz is multiplied (magnitude) and added (phase) into a running total, which ends up in
 * Magnitudes (dB) and Phases (degrees). Every coefficient routine builds an analog prototype
 * normalised to its cut-off and passes it to Analog2Biquad with a pre-warped K from Warp, so
 * SAMPLING_RATE must be set before FilterCurve runs. The two static helpers wrap a fresh instance
 * for one-shot plotting.
 */
using System;
using System.Linq;
using System.Numerics;

namespace AppHelper.Algorithm
{
    public class EQAlgorithm
    {

        /// <summary>
        /// Selects the coefficient routine in Eqparam2BiquadCoeff; the tEqParam constructor casts
        /// an int to it, and any value outside 0..14 reaches the default case, a pass-through
        /// section.
        /// </summary>
        public enum eEqType
        {
            EQ_TYPE_PEQ = 0,
            EQ_TYPE_LSLV = 1,
            EQ_TYPE_HSLV = 2,
            EQ_TYPE_1ORDER_AP = 3,
            EQ_TYPE_2PRDER_AP = 4,
            EQ_TYPE_PHASE = 5,
            EQ_TYPE_ELLIPTIC_LP = 6,
            EQ_TYPE_ELLIPTIC_HP = 7,
            EQ_TYPE_1ORDER_LP = 8,
            EQ_TYPE_1ORDER_HP = 9,
            EQ_TYPE_2ORDER_LP = 10,
            EQ_TYPE_2ORDER_HP = 11,
            EQ_TYPE_BP = 12,
            EQ_TYPE_BS = 13,
            EQ_TYPE_NOTCH = 14
        }

        /// <summary>
        /// One equalizer band: gain is read only by the peak, shelf and phase types (degrees for
        /// the phase type), and Q is ignored by the first-order, phase and elliptic types.
        /// </summary>
        public struct tEqParam
        {
            public int cFreq;
            public float gain;
            public float Q;
            public eEqType type;
            /// <summary>
            /// A bypassed band is skipped by FilterCurve, so it gets no coefficients and leaves the
            /// output curve unchanged.
            /// </summary>
            public bool bypass;

            public tEqParam(int type, float cFreq, float gain, float Q)
            {
                this.type = (eEqType)type;
                // The cast truncates toward zero, so 999.9 Hz becomes 999, and every coefficient
                // routine works from this whole-number frequency.
                this.cFreq = (int)cFreq;
                this.gain = gain;
                this.Q = Q;
                bypass = false;
            }
        }

        public struct DSP_PeqParam
        {
            public tEqParam[] PeqParam;
        }

        /// <summary>
        /// Holds H(z) = (Numerator0 + Numerator1 z^-1 + Numerator2 z^-2) / (Denominator0 +
        /// Denominator1 z^-1 + Denominator2 z^-2) as biquad_freqz evaluates it; first-order
        /// prototypes come out with a common (1 + z^-1) factor above and below rather than with
        /// zero second coefficients.
        /// </summary>
        public struct tBiquadCoeff
        {
            public double Denominator0, Denominator1, Denominator2;
            public double Numerator0, Numerator1, Numerator2;
        } ;

        /// <summary>
        /// HlpfOrder maps each value to a filter order at 6 dB per order, so ENUM_HLPF_LW_24DB is
        /// order 4, built by CalcLinkwitzFilterCoeff from two copies of an order-2 Butterworth.
        /// </summary>
        public enum HlpfApproximation
        {
            ENUM_HLPF_BW_6DB = 0,
            ENUM_HLPF_BW_12DB = 1,
            ENUM_HLPF_BW_18DB = 2,
            ENUM_HLPF_BW_24DB = 3,
            ENUM_HLPF_BW_36DB = 4,
            ENUM_HLPF_BW_48DB = 5,

            ENUM_HLPF_BL_6DB = 6,
            ENUM_HLPF_BL_12DB = 7,
            ENUM_HLPF_BL_18DB = 8,
            ENUM_HLPF_BL_24DB = 9,
            ENUM_HLPF_BL_36DB = 10,
            ENUM_HLPF_BL_48DB = 11,

            ENUM_HLPF_LW_12DB = 12,
            ENUM_HLPF_LW_24DB = 13,
            ENUM_HLPF_LW_36DB = 14,
            ENUM_HLPF_LW_48DB = 15
        }

        public struct tHlpfParam
        {
            public HlpfPassKind PassKind;
            public int cFreq;
            public HlpfApproximation filterType;
            /// <summary>
            /// A bypassed crossover still gets coefficients in FilterCurve, but HLPF_freqz then
            /// reports a flat unity response for it.
            /// </summary>
            public bool bypass;
            /// <summary>
            /// The Q a caller hands in with the filter. The Butterworth, Bessel and Linkwitz-Riley
            /// families fix the Q of each stage themselves, so HlpfParam2Coeff does not read it.
            /// </summary>
            public float Q;

            public tHlpfParam(HlpfPassKind passKind, float cFreq, float Q)
            {
                PassKind = passKind;
                this.cFreq = (int)cFreq;
                this.Q = Q;
                // The constructor starts every filter at the first-order type; callers set
                // filterType afterwards for anything steeper.
                filterType = HlpfApproximation.ENUM_HLPF_BW_6DB;
                bypass = false;
            }
        }

        public enum HlpfPassKind
        {
            ENUM_HPF = 0,
            ENUM_LPF = 1
        };

        public struct DSP_HlpParam
        {
            public tHlpfParam[] HlpParam;
        }
        /// <summary>
        /// Number of points on the curve; FilterCurve sizes every buffer from it and regenerates
        /// Frequencies whenever their count differs.
        /// </summary>
        public int FilterLength;
        /// <summary>
        /// Must be nonzero before FilterCurve runs, because Warp and biquad_freqz both divide by it
        /// to turn Hz into angles.
        /// </summary>
        public uint SAMPLING_RATE;

        public float SqrtTwo = 1.4142135f;

        /// <summary>
        /// Equals ln 10, so Math.Exp(gain / 40.0 * c_LOG_10) is 10^(gain/40).
        /// </summary>
        public float c_LOG_10 = 2.3025851f;

        /// <summary>
        /// The number of equalizer bands in EqParams (0 when none are given).
        /// </summary>
        private int PEQ_NUM
        {
            get { return EqParams == null ? 0 : EqParams.Length; }
        }

        /// <summary>
        /// The number of crossover filters in HlpfParams (0 when none are given).
        /// </summary>
        private int HLPF_NUM
        {
            get { return HlpfParams == null ? 0 : HlpfParams.Length; }
        }

        public tEqParam[] EqParams;
        public tHlpfParam[] HlpfParams;

        /// <summary>
        /// Scratch buffers that are reused across sections: the _peq pair holds one band's
        /// response, the _hlpf pair one crossover's cascade, and the Output_ pair the running
        /// product that FilterCurve converts at the end.
        /// </summary>
        private double[] Mag_hlpf;
        private double[] Phase_hlpf;
        private double[] Mag_peq;
        private double[] Phase_peq;
        private double[] Output_Mag;
        private double[] Output_Phase;

        /// <summary>
        /// Results of the last FilterCurve call, one entry per frequency: magnitude in dB and phase
        /// in degrees within -180..180.
        /// </summary>
        public double[] Magnitudes;
        public double[] Phases;

        /// <summary>
        /// The frequencies (Hz) the curves are evaluated at. FilterCurve spreads FilterLength points
        /// logarithmically from 20 Hz to 20 kHz (at most half the sampling rate) when none are set.
        /// </summary>
        public double[] Frequencies;

        /// <summary>
        /// Coefficients kept from the last FilterCurve call, indexed like EqParams and HlpfParams.
        /// </summary>
        private tBiquadCoeff[] PEQbiquadCoeff;
        private HlpfCoefficients[] HLPFbiquadCoeff;

        private double maxValue;
        private double minValue;


        //---------------------------------------------------------------------------
        ///<summary>
        /// Peak Filter
        ///</summary>
        //---------------------------------------------------------------------------
        void CalcPeakfilterCoeff(float cFreq, float gain, float Q, ref tBiquadCoeff biquad)
        {
            // A = 10^(gain/40), the square root of the linear gain; at the centre (s = j) the
            // section is (A/Q)/(1/(AQ)) = A^2, so gain = 6 gives A ≈ 1.413 and a 6 dB peak, far
            // away it tends to 0 dB, and gain = 0 gives a flat section.
            var A = Math.Exp(gain / 40.0 * c_LOG_10);
            Analog2Biquad(Warp(cFreq), false, 1, A / Q, 1, 1, 1 / (A * Q), 1, ref biquad);
        }

        //---------------------------------------------------------------------------
        ///<summary>
        /// Low-shelf Filter
        ///</summary>
        //---------------------------------------------------------------------------
        void CalcLowShelfFilterCoeff(int cFreq, float gain, float Q, ref tBiquadCoeff biquad)
        {
            var A = Math.Exp(gain / 40.0 * c_LOG_10);
            var sA = Math.Sqrt(A);
            // As s goes to 0 the section tends to A*A/1 = 10^(gain/20), and as s goes to infinity
            // to A/A = 1, so frequencies below cFreq get the full gain and those above get none.
            Analog2Biquad(Warp(cFreq), false, A, A * sA / Q, A * A, A, sA / Q, 1, ref biquad);
        }

        //---------------------------------------------------------------------------
        ///<summary>
        /// High-shelf Filter
        ///</summary>
        //---------------------------------------------------------------------------
        void CalcHighShelfFilterCoeff(int cFreq, float gain, float Q, ref tBiquadCoeff biquad)
        {
            var A = Math.Exp(gain / 40.0 * c_LOG_10);
            var sA = Math.Sqrt(A);
            // Mirror of the low shelf: the s^2 terms give A*A/1 above cFreq and the constant terms
            // A/A = 1 at DC, so the gain lands on the high end.
            Analog2Biquad(Warp(cFreq), false, A * A, A * sA / Q, A, 1, sA / Q, A, ref biquad);
        }

        //---------------------------------------------------------------------------
        ///<summary>
        /// 1-order LP Filter
        ///</summary>
        //---------------------------------------------------------------------------
        void Calc1orderLowPassFilterCoeff(int cFreq, ref tBiquadCoeff biquad)
        {
            Calc1orderLPFCoeff(cFreq, 1, ref biquad);
        }

        //---------------------------------------------------------------------------
        ///<summary>
        /// 1-order HP Filter
        ///</summary>
        //---------------------------------------------------------------------------
        void Calc1orderHighPassFilterCoeff(int cFreq, ref tBiquadCoeff biquad)
        {
            Calc1orderHPFCoeff(cFreq, 1, ref biquad);
        }

        //---------------------------------------------------------------------------
        ///<summary>
        /// 1-order All Pass Filter
        ///</summary>
        //---------------------------------------------------------------------------
        void Calc1orderAllPassFilterCoeff(float cFreq, ref tBiquadCoeff biquad)
        {
            // Builds (1 - s)/(1 + s): unit magnitude everywhere, with phase falling from 0 at DC
            // through -90 degrees at cFreq.
            Analog2Biquad(Warp(cFreq), false, 0, -1, 1, 0, 1, 1, ref biquad);
        }

        //---------------------------------------------------------------------------
        ///<summary>
        /// 2-order All Pass Filter
        ///</summary>
        //---------------------------------------------------------------------------
        void Calc2orderAllPassFilterCoeff(float cFreq, float Q, ref tBiquadCoeff biquad)
        {
            // Builds (s^2 - s/Q + 1)/(s^2 + s/Q + 1): flat magnitude with -180 degrees at cFreq,
            // and a larger Q makes the phase turn sharper.
            Analog2Biquad(Warp(cFreq), false, 1, -1 / Q, 1, 1, 1 / Q, 1, ref biquad);
        }

        //---------------------------------------------------------------------------
        ///<summary>
        /// 2-order LP Filter
        ///</summary>
        //---------------------------------------------------------------------------
        void Calc2orderLowPassFilterCoeff(float cFreq, float Q, ref tBiquadCoeff biquad)
        {
            // Passing 1/Q as the middle denominator term gives 1/(s^2 + s/Q + 1); Q = 0.7071 is
            // the Butterworth shape, and Q = 0 makes the term infinite.
            Calc2orderLPFCoeff(cFreq, 1 / Q, 1, ref biquad);
        }

        //---------------------------------------------------------------------------
        ///<summary>
        /// 2-order HP Filter
        ///</summary>
        //---------------------------------------------------------------------------
        void Calc2orderHighPassFilterCoeff(float cFreq, float Q, ref tBiquadCoeff biquad)
        {
            Calc2orderHPFCoeff(cFreq, 1 / Q, 1, ref biquad);
        }

        /// <summary>
        /// Builds d/(s + d): unity DC gain with the -3 dB point at s = d, which is cFreq itself
        /// when d = 1, as the wrappers above pass.
        /// </summary>
        void Calc1orderLPFCoeff(float cFreq, float d, ref tBiquadCoeff biquad)
        {
            Analog2Biquad(Warp(cFreq), false, 0, 0, d, 0, 1, d, ref biquad);
        }

        void Calc1orderHPFCoeff(float cFreq, float d, ref tBiquadCoeff biquad)
        {
            // With highPass set, Analog2Biquad swaps the first-order terms, giving d s/(d s + 1).
            Analog2Biquad(Warp(cFreq), true, 0, 0, d, 0, 1, d, ref biquad);
        }

        void Calc2orderLPFCoeff(float cFreq, float k, float c, ref tBiquadCoeff biquad)
        {
            // Builds c/(s^2 + k s + c): k sets the damping (1/Q from the wrapper) and c the
            // squared pole radius, with unity DC gain.
            Analog2Biquad(Warp(cFreq), false, 0, 0, c, 1, k, c, ref biquad);
        }

        void Calc2orderHPFCoeff(float cFreq, float k, float c, ref tBiquadCoeff biquad)
        {
            // With highPass set, the prototype becomes c s^2/(c s^2 + k s + 1).
            Analog2Biquad(Warp(cFreq), true, 0, 0, c, 1, k, c, ref biquad);
        }

        //---------------------------------------------------------------------------
        ///<summary>
        /// 2-order Band Pass Filter
        ///</summary>
        //---------------------------------------------------------------------------
        void Calc2orderBandPassFilterCoeff(float cFreq, float Q, ref tBiquadCoeff biquad)
        {
            // Builds (s/Q)/(s^2 + s/Q + 1): exactly 0 dB at cFreq and falling on both sides, with
            // higher Q narrowing the band.
            Analog2Biquad(Warp(cFreq), false, 0, 1 / Q, 0, 1, 1 / Q, 1, ref biquad);
        }

        //---------------------------------------------------------------------------
        ///<summary>
        /// 2-order Band Stop Filter
        ///</summary>
        //---------------------------------------------------------------------------
        void Calc2orderBandStopFilterCoeff(int cFreq, float Q, ref tBiquadCoeff biquad)
        {
            // Shares the notch prototype, so the band-stop and notch types give identical
            // coefficients.
            CalcNotchFilterCoeff(cFreq, Q, ref biquad);
        }

        //---------------------------------------------------------------------------
        ///<summary>
        /// 2-order Notch Filter
        ///</summary>
        //---------------------------------------------------------------------------
        void CalcNotchFilterCoeff(float cFreq, float Q, ref tBiquadCoeff biquad)
        {
            // Builds (s^2 + 1)/(s^2 + s/Q + 1): the zero at s = j removes cFreq entirely, both
            // ends stay at 0 dB, and Q sets the width of the cut.
            Analog2Biquad(Warp(cFreq), false, 1, 0, 1, 1, 1 / Q, 1, ref biquad);
        }

        void CalcPhaseFilterCoeff(float cFreq, float degree, ref tBiquadCoeff biquad)
        {
            // A first-order all-pass whose phase lag at cFreq is the given number of degrees.
            var t = Math.Tan(degree * Math.PI / 360);
            // Example: 90 degrees gives t = tan(pi/4) = 1, the same section as the first-order
            // all-pass; at s = j the phase is -2*atan(t).
            Analog2Biquad(Warp(cFreq), false, 0, -t, 1, 0, t, 1, ref biquad);
        }

        void CalcEllipticLowPassFilterCoeff(float cFreq, ref tBiquadCoeff biquad)
        {
            // Second-order elliptic prototype: 1 dB pass-band ripple up to cFreq, 40 dB stop band.
            Analog2Biquad(Warp(cFreq), false, 0.01, 0, 0.98756423, 1, 1.09150863, 1.10806529, ref biquad);
        }

        void CalcEllipticHighPassFilterCoeff(float cFreq, ref tBiquadCoeff biquad)
        {
            // highPass mirrors the same prototype through s -> 1/s, which puts the ripple band
            // above cFreq and the stop band below it.
            Analog2Biquad(Warp(cFreq), true, 0.01, 0, 0.98756423, 1, 1.09150863, 1.10806529, ref biquad);
        }

        void Eqparam2BiquadCoeff(tEqParam eq, ref tBiquadCoeff biquad)
        {
            // Every branch writes the whole struct through ref, so nothing from the previous
            // contents of biquad carries over.
            switch (eq.type)
            {
                case eEqType.EQ_TYPE_PEQ: CalcPeakfilterCoeff(eq.cFreq, eq.gain, eq.Q, ref biquad); break;
                case eEqType.EQ_TYPE_LSLV: CalcLowShelfFilterCoeff(eq.cFreq, eq.gain, eq.Q, ref biquad); break;
                case eEqType.EQ_TYPE_HSLV: CalcHighShelfFilterCoeff(eq.cFreq, eq.gain, eq.Q, ref biquad); break;
                case eEqType.EQ_TYPE_1ORDER_AP: Calc1orderAllPassFilterCoeff(eq.cFreq, ref biquad); break;
                case eEqType.EQ_TYPE_2PRDER_AP: Calc2orderAllPassFilterCoeff(eq.cFreq, eq.Q, ref biquad); break;
                // The phase equalizer carries its phase shift (degrees) in the gain field.
                case eEqType.EQ_TYPE_PHASE: CalcPhaseFilterCoeff(eq.cFreq, eq.gain, ref biquad); break;
                case eEqType.EQ_TYPE_ELLIPTIC_LP: CalcEllipticLowPassFilterCoeff(eq.cFreq, ref biquad); break;
                case eEqType.EQ_TYPE_ELLIPTIC_HP: CalcEllipticHighPassFilterCoeff(eq.cFreq, ref biquad); break;
                case eEqType.EQ_TYPE_1ORDER_LP: Calc1orderLowPassFilterCoeff(eq.cFreq, ref biquad); break;
                case eEqType.EQ_TYPE_1ORDER_HP: Calc1orderHighPassFilterCoeff(eq.cFreq, ref biquad); break;
                case eEqType.EQ_TYPE_2ORDER_LP: Calc2orderLowPassFilterCoeff(eq.cFreq, eq.Q, ref biquad); break;
                case eEqType.EQ_TYPE_2ORDER_HP: Calc2orderHighPassFilterCoeff(eq.cFreq, eq.Q, ref biquad); break;
                case eEqType.EQ_TYPE_BP: Calc2orderBandPassFilterCoeff(eq.cFreq, eq.Q, ref biquad); break;
                case eEqType.EQ_TYPE_BS: Calc2orderBandStopFilterCoeff(eq.cFreq, eq.Q, ref biquad); break;
                case eEqType.EQ_TYPE_NOTCH: CalcNotchFilterCoeff(eq.cFreq, eq.Q, ref biquad); break;
                // Unknown type values give H(z) = 1, a section with 0 dB and zero phase.
                default: BiquadCoeffInit(ref biquad); break;
            }
        }

        void CalcButterworthFilterCoeff(tHlpfParam hlpf, ref tBiquadCoeff[] biquad)
        {
            // The array holds n/2 second-order sections plus one first-order section when n is
            // odd; for n = 3, biquad[0] gets the pair with damping 2*sin(pi/6) = 1 and biquad[1]
            // gets the real pole 1/(s + 1).
            var n = HlpfOrder(hlpf.filterType);
            biquad = new tBiquadCoeff[(n + 1) / 2];
            var hp = hlpf.PassKind == HlpfPassKind.ENUM_HPF;
            var K = Warp(hlpf.cFreq);
            if (n % 2 == 1) Analog2Biquad(K, hp, 0, 0, 1, 0, 1, 1, ref biquad[n / 2]);
            // Pole pair m of an n-th order Butterworth has damping 2*sin((2m-1)pi/(2n)); for n = 4
            // these are about 0.765 and 1.848.
            for (var m = 1; m <= n / 2; m++)
                Analog2Biquad(K, hp, 0, 0, 1, 1, 2 * Math.Sin((2 * m - 1) * Math.PI / (2 * n)), 1, ref biquad[m - 1]);
        }

        /// <summary>
        /// Static and fed an explicit sample rate, so it reads no instance state. Fills one row of
        /// sos per section (b0, b1, b2, a0, a1, a2) and returns the number of sections; type is
        /// an HlpfPassKind value.
        /// </summary>
        static int bessels(int n, int fc, uint fs, int type, double[,] sos)
        {
            // Bessel poles for orders 1 to 8, scaled so the response is -3 dB at 1 rad/s: one real
            // pole for odd orders, then (re, im) of each complex pair.
            double[][] poles =
            {
                null,
                new[] { -1.0 },
                new[] { -1.101601, 0.63601 },
                new[] { -1.322676, -1.047409, 0.999264 },
                new[] { -1.370068, 0.41025, -0.995209, 1.257106 },
                null,
                new[] { -1.57149, 0.320896, -1.381858, 0.971472, -0.930657, 1.661863 },
                null,
                new[] { -1.757408, 0.272868, -1.636939, 0.822796, -1.373841, 1.388357, -0.89287, 1.998326 }
            };
            // HlpfOrder yields only orders 1, 2, 3, 4, 6 and 8, the ones that have pole lists.
            var p = poles[n];
            var hp = type == (int)HlpfPassKind.ENUM_HPF;
            // This is Warp written out with the explicit fs, since a static method has no
            // SAMPLING_RATE.
            var K = Math.Tan(Math.PI * fc / fs);
            var sections = 0;
            var biquad = new tBiquadCoeff();
            // Odd orders start at i = -1, so the first pass builds the real pole p[0] and the next
            // i is 1, the first complex pair; for n = 3, i = -1 gives the real section, i = 1
            // gives the pair (p[1], p[2]), and i = 3 fails 4 < 3, leaving 2 sections.
            for (var i = n % 2 == 1 ? -1 : 0; i + 1 < p.Length; i += 2, sections++)
            {
                if (i < 0)
                    Analog2Biquad(K, hp, 0, 0, -p[0], 0, 1, -p[0], ref biquad);
                else
                {
                    // c = |p|^2, so (s - p)(s - conj p) = s^2 - 2 Re(p) s + c, and c over that
                    // keeps unity DC gain.
                    var c = p[i] * p[i] + p[i + 1] * p[i + 1];
                    Analog2Biquad(K, hp, 0, 0, c, 1, -2 * p[i], c, ref biquad);
                }
                // One biquad is reused for every section; Analog2Biquad overwrites all six fields
                // on each pass, and they are copied out here before the next.
                sos[sections, 0] = biquad.Numerator0;
                sos[sections, 1] = biquad.Numerator1;
                sos[sections, 2] = biquad.Numerator2;
                sos[sections, 3] = biquad.Denominator0;
                sos[sections, 4] = biquad.Denominator1;
                sos[sections, 5] = biquad.Denominator2;
            }
            return sections;
        }

        void CalcBesselFilterCoeff(tHlpfParam hlpf, ref tBiquadCoeff[] biquad)
        {
            // Four rows hold the most sections any listed order produces (order 8 gives 4).
            var sos = new double[4, 6];
            var sections = bessels(HlpfOrder(hlpf.filterType), hlpf.cFreq, SAMPLING_RATE, (int)hlpf.PassKind, sos);
            biquad = new tBiquadCoeff[sections];
            for (var i = 0; i < sections; i++)
            {
                biquad[i].Numerator0 = sos[i, 0];
                biquad[i].Numerator1 = sos[i, 1];
                biquad[i].Numerator2 = sos[i, 2];
                biquad[i].Denominator0 = sos[i, 3];
                biquad[i].Denominator1 = sos[i, 4];
                biquad[i].Denominator2 = sos[i, 5];
            }
        }

        void CalcLinkwitzFilterCoeff(tHlpfParam hlpf, ref tBiquadCoeff[] biquad)
        {
            // A Linkwitz-Riley filter is a Butterworth filter of half its order run twice; two
            // first-order halves join into one (s + 1)^2 stage.
            var half = HlpfOrder(hlpf.filterType) / 2;
            // Each Butterworth pair appears twice and an odd half adds one (s + 1)^2 stage, so
            // half = 3 (LW_36DB) fills biquad[0] and biquad[1] with the damping-1 pair and
            // biquad[2] with s^2 + 2s + 1.
            biquad = new tBiquadCoeff[half];
            var hp = hlpf.PassKind == HlpfPassKind.ENUM_HPF;
            var K = Warp(hlpf.cFreq);
            if (half % 2 == 1) Analog2Biquad(K, hp, 0, 0, 1, 1, 2, 1, ref biquad[half - 1]);
            for (var m = 1; m <= half / 2; m++)
            {
                Analog2Biquad(K, hp, 0, 0, 1, 1, 2 * Math.Sin((2 * m - 1) * Math.PI / (2 * half)), 1, ref biquad[2 * m - 2]);
                // Copying the struct duplicates the section, which squares its response when
                // HLPF_freqz multiplies magnitudes and adds phases.
                biquad[2 * m - 1] = biquad[2 * m - 2];
            }
        }

        /// <summary>
        /// Wraps a variable-length cascade so one element of HLPFbiquadCoeff can hold each
        /// crossover's sections.
        /// </summary>
        public struct HlpfCoefficients
        {
            public tBiquadCoeff[] filter;
        }

        void HlpfParam2Coeff(tHlpfParam hlpf, ref HlpfCoefficients hlpfCoeff)
        {
            // The ranges follow the enum layout: 0..5 Butterworth, 6..11 Bessel, and 12 and above
            // Linkwitz-Riley; each routine replaces filter with a new array.
            if (hlpf.filterType < HlpfApproximation.ENUM_HLPF_BL_6DB)
                CalcButterworthFilterCoeff(hlpf, ref hlpfCoeff.filter);
            else if (hlpf.filterType < HlpfApproximation.ENUM_HLPF_LW_12DB)
                CalcBesselFilterCoeff(hlpf, ref hlpfCoeff.filter);
            else
                CalcLinkwitzFilterCoeff(hlpf, ref hlpfCoeff.filter);
        }

        void BiquadCoeffInit(ref tBiquadCoeff biquad)
        {
            biquad = new tBiquadCoeff { Numerator0 = 1, Denominator0 = 1 };
        }

        void biquad_freqz(tBiquadCoeff biquad, double[] Mag, double[] Phase)
        {
            for (var i = 0; i < Mag.Length; i++)
            {
                // z1 is z^-1 = e^(-j w) with w = 2 pi f / fs; at f = 12 kHz and fs = 48 kHz that
                // is e^(-j pi/2) = -j.
                var z1 = Complex.FromPolarCoordinates(1, -2 * Math.PI * Frequencies[i] / SAMPLING_RATE);
                // The numerator and denominator are evaluated in Horner form in z^-1.
                var h = (biquad.Numerator0 + z1 * (biquad.Numerator1 + z1 * biquad.Numerator2))
                        / (biquad.Denominator0 + z1 * (biquad.Denominator1 + z1 * biquad.Denominator2));
                Mag[i] = h.Magnitude;
                // Mag and Phase are overwritten rather than accumulated, with phase in radians
                // within -pi..pi; callers combine sections through Biquad_Multipy_Sum.
                Phase[i] = h.Phase;
            }
        }

        void HLPF_freqz(tHlpfParam hlpf, tBiquadCoeff[] hlpfcoeff, double[] Mag, double[] Phase)
        {
            // The reset lets FilterCurve reuse the same buffers for every crossover, and a
            // bypassed one leaves unity magnitude and zero phase.
            Array.Fill(Mag, 1.0);
            Array.Clear(Phase);
            if (hlpf.bypass)
                return;
            // Separate stage buffers hold each section's response before it is multiplied into Mag
            // and Phase.
            var stageMag = new double[Mag.Length];
            var stagePhase = new double[Phase.Length];
            foreach (var stage in hlpfcoeff)
            {
                biquad_freqz(stage, stageMag, stagePhase);
                Biquad_Multipy_Sum(Mag, Phase, stageMag, stagePhase);
            }
        }

        void Biquad_Multipy_Sum(double[] OutFilter_Mag, double[] OutFilter_Phase, double[] InFilter_Mag, double[] InFilter_Phase)
        {
            // Cascading multiplies linear magnitudes and adds phases in radians; the loop runs
            // over OutFilter_Mag.Length, and the summed phase may pass ±pi until FilterCurve wraps
            // it in degrees.
            for (var i = 0; i < OutFilter_Mag.Length; i++)
            {
                OutFilter_Mag[i] *= InFilter_Mag[i];
                OutFilter_Phase[i] += InFilter_Phase[i];
            }
        }

        public void FilterCurve()
        {
            var n = FilterLength;
            // Caller-supplied Frequencies are kept only when their count matches FilterLength;
            // otherwise n = 3 at 48 kHz gives 20, about 632.5 and 20000 Hz, the top becomes 16000
            // Hz at 32 kHz, and n = 1 gives just 20 Hz.
            if (Frequencies == null || Frequencies.Length != n)
            {
                var fmax = Math.Min(20000.0, SAMPLING_RATE / 2.0);
                Frequencies = Enumerable.Range(0, n).Select(i => 20 * Math.Pow(fmax / 20, n > 1 ? i / (n - 1.0) : 0)).ToArray();
            }
            Mag_peq = new double[n];
            Phase_peq = new double[n];
            Mag_hlpf = new double[n];
            Phase_hlpf = new double[n];
            // The running product starts at unity magnitude and zero phase, so with no bands and
            // no crossovers the curve is a flat 0 dB.
            Output_Mag = Enumerable.Repeat(1.0, n).ToArray();
            Output_Phase = new double[n];

            // Rebuilt on every call, so the stored coefficients match the current parameters.
            PEQbiquadCoeff = new tBiquadCoeff[PEQ_NUM];
            for (var i = 0; i < PEQ_NUM; i++)
            {
                if (EqParams[i].bypass)
                    continue;
                // Mag_peq and Phase_peq are overwritten for each band, so they need no reset
                // between bands.
                Eqparam2BiquadCoeff(EqParams[i], ref PEQbiquadCoeff[i]);
                biquad_freqz(PEQbiquadCoeff[i], Mag_peq, Phase_peq);
                Biquad_Multipy_Sum(Output_Mag, Output_Phase, Mag_peq, Phase_peq);
            }

            HLPFbiquadCoeff = new HlpfCoefficients[HLPF_NUM];
            for (var i = 0; i < HLPF_NUM; i++)
            {
                // Crossovers are multiplied in after all bands, and the order does not change the
                // product.
                HlpfParam2Coeff(HlpfParams[i], ref HLPFbiquadCoeff[i]);
                HLPF_freqz(HlpfParams[i], HLPFbiquadCoeff[i].filter, Mag_hlpf, Phase_hlpf);
                Biquad_Multipy_Sum(Output_Mag, Output_Phase, Mag_hlpf, Phase_hlpf);
            }

            // Magnitudes in dB, phases in degrees wrapped to -180..180.
            Magnitudes = Output_Mag.Select(m => 20 * Math.Log10(m)).ToArray();
            // IEEERemainder rounds the quotient to the nearest integer, so 270 degrees becomes 270
            // - 360 = -90.
            Phases = Output_Phase.Select(ph => Math.IEEERemainder(ph * 180 / Math.PI, 360)).ToArray();
            // Max and Min throw on an empty sequence, so empty curves use 0; a magnitude of
            // exactly 0, as a notch hit dead on gives, becomes -Infinity dB and would be the
            // minimum.
            maxValue = n > 0 ? Magnitudes.Max() : 0;
            minValue = n > 0 ? Magnitudes.Min() : 0;
        }

        /// <summary>
        /// The curve of the crossovers and bands at sampleRate over points frequencies from 20 Hz
        /// to 20 kHz: freq in Hz, freqB the same frequencies in radians per sample, magnitude in dB.
        /// </summary>
        public static void GetFilterCurveFromHLPFandEQParam(tHlpfParam[] hlps, tEqParam[] peqs, uint sampleRate, uint points, out double[] freq, out double[] freqB, out double[] magnitude)
        {
            // A fresh instance is made for each call, and Frequencies is left null, so FilterCurve
            // builds its logarithmic grid.
            var eq = new EQAlgorithm { SAMPLING_RATE = sampleRate, FilterLength = (int)points, HlpfParams = hlps, EqParams = peqs };
            eq.FilterCurve();
            freq = eq.Frequencies;
            // Example: 1 kHz at 48 kHz is 2*pi/48, about 0.1309 radians per sample.
            freqB = freq.Select(f => 2 * Math.PI * f / sampleRate).ToArray();
            magnitude = eq.Magnitudes;
        }

        /// <summary>
        /// The magnitude (dB) of the bands and the two pass filters at the first points frequencies
        /// of hz, at 48 kHz. hlps[0] is the high-pass and hlps[1] the low-pass; hpfType and lpfType
        /// are 0 for a filter that is off, otherwise its HlpfApproximation + 1.
        /// </summary>
        public static double[] EqualizerPlot(tEqParam[] peqs, double[] hz, tHlpfParam[] hlps, uint points, int hpfType, int lpfType)
        {
            // Cloning an array of structs copies each element, so the pass kind, bypass and type
            // changes below do not reach the caller's array.
            var filters = hlps == null ? null : (tHlpfParam[])hlps.Clone();
            int[] types = { hpfType, lpfType };
            // Only the first two entries are overridden; further entries keep their own settings
            // and are still applied.
            for (var i = 0; filters != null && i < Math.Min(2, filters.Length); i++)
            {
                filters[i].PassKind = i == 0 ? HlpfPassKind.ENUM_HPF : HlpfPassKind.ENUM_LPF;
                filters[i].bypass = types[i] == 0;
                if (types[i] > 0)
                    filters[i].filterType = (HlpfApproximation)(types[i] - 1);
            }
            // If hz holds fewer than points entries, the curve has only hz.Length points.
            var freqs = hz.Take((int)points).ToArray();
            // Frequencies gets exactly FilterLength entries, so FilterCurve evaluates at the given
            // hz instead of its own grid.
            var eq = new EQAlgorithm { SAMPLING_RATE = 48000, FilterLength = freqs.Length, Frequencies = freqs, HlpfParams = filters, EqParams = peqs };
            eq.FilterCurve();
            return eq.Magnitudes;
        }

        /// <summary>
        /// The filter order (6 dB per order) of a crossover type.
        /// </summary>
        private static int HlpfOrder(HlpfApproximation type)
        {
            // Indexed by enum value, so values outside 0..15 throw IndexOutOfRangeException; the
            // Bessel entries repeat the Butterworth orders, and Linkwitz-Riley starts at 2.
            int[] orders = { 1, 2, 3, 4, 6, 8, 1, 2, 3, 4, 6, 8, 2, 4, 6, 8 };
            return orders[(int)type];
        }

        private double Warp(float cFreq)
        {
            // Pre-warping for the bilinear transform: K = tan(pi*fc/fs) makes the digital response
            // at cFreq equal the analog one at s = j; for example, 1 kHz at 48 kHz gives K ≈
            // 0.0655.
            return Math.Tan(Math.PI * cFreq / SAMPLING_RATE);
        }

        /// <summary>
        /// Bilinear transform, pre-warped by K = tan(pi*fc/fs), of the analog section
        /// (n2 s^2 + n1 s + n0) / (d2 s^2 + d1 s + d0) with s normalised to the cut-off. highPass
        /// first turns the low-pass prototype into a high-pass one (s -> 1/s). The result is
        /// scaled so Denominator0 is 1.
        /// </summary>
        private static void Analog2Biquad(double K, bool highPass, double n2, double n1, double n0, double d2, double d1, double d0, ref tBiquadCoeff biquad)
        {
            // s -> 1/s followed by multiplying through by s (first order) or s^2 (second order)
            // reverses each polynomial, which swaps its outer coefficients; d2 == 0 marks a
            // first-order section, whose n2 must also be 0.
            if (highPass && d2 == 0)
                (n1, n0, d1, d0) = (n0, n1, d0, d1);
            else if (highPass)
                (n2, n0, d2, d0) = (n0, n2, d0, d2);
            // Substituting s = (1 - z^-1)/(K (1 + z^-1)) and multiplying by K^2 (1 + z^-1)^2 gives
            // these sums; a0 is the z^0 denominator term and is divided out so Denominator0 is 1.
            var a0 = d2 + d1 * K + d0 * K * K;
            biquad.Numerator0 = (n2 + n1 * K + n0 * K * K) / a0;
            biquad.Numerator1 = (2 * n0 * K * K - 2 * n2) / a0;
            biquad.Numerator2 = (n2 - n1 * K + n0 * K * K) / a0;
            biquad.Denominator0 = 1;
            biquad.Denominator1 = (2 * d0 * K * K - 2 * d2) / a0;
            biquad.Denominator2 = (d2 - d1 * K + d0 * K * K) / a0;
        }

        int main()
        {
            return 0;
        }
    }
}
