namespace AppHelper.Algorithm
{
    /// <summary>
    /// Holds the equalizer band and crossover settings, their biquad coefficient sets and the
    /// combined magnitude and phase curves, plus the per-stage working arrays behind them.
    /// </summary>
    public class EQAlgorithm
    {

        /// <summary>
        /// The values are explicit, so reordering members keeps each number; code that casts to or
        /// from int depends on these numbers, not on the order.
        /// </summary>
        public enum eEqType
        {
            EQ_TYPE_PEQ = 0,
            EQ_TYPE_LSLV = 1,
            EQ_TYPE_HSLV = 2,
            EQ_TYPE_1ORDER_AP = 3,
            EQ_TYPE_2PRDER_AP = 4,
            /// <summary>
            /// EQ_TYPE_PHASE is listed apart from the all-pass types; CalcPhaseFilterCoeff takes a
            /// degree argument that none of the other calculators take.
            /// </summary>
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
        /// One equalizer band. cFreq is an integer while the calculators take float or int; an int
        /// passed to a float parameter widens without a cast.
        /// </summary>
        public struct tEqParam
        {
            public int cFreq;
            public float gain;
            public float Q;
            public eEqType type;
            public bool bypass;
        }

        public struct DSP_PeqParam
        {
            public tEqParam[] PeqParam;
        }

        /// <summary>
        /// A single second-order section with three feedback (Denominator) and three feedforward
        /// (Numerator) terms. The first-order calculators also fill this shape, so one stage type
        /// covers every band.
        /// </summary>
        public struct tBiquadCoeff
        {
            public double Denominator0, Denominator1, Denominator2;
            public double Numerator0, Numerator1, Numerator2;
        } ;

        /// <summary>
        /// Three families share one numbering: BW and BL run from 6 to 48 dB, and LW only has the
        /// even slopes 12 to 48. At 6 dB per order, 24 dB means a fourth-order filter, which needs
        /// two biquad stages.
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

            /// <summary>
            /// LW starts at 12 dB, so there is no first-order member in this family.
            /// </summary>
            ENUM_HLPF_LW_12DB = 12,
            ENUM_HLPF_LW_24DB = 13,
            ENUM_HLPF_LW_36DB = 14,
            ENUM_HLPF_LW_48DB = 15
        }

        /// <summary>
        /// One crossover filter. PassKind picks high-pass or low-pass, and filterType picks the
        /// family and slope, so any slope can pair with either side.
        /// </summary>
        public struct tHlpfParam
        {
            public HlpfPassKind PassKind;
            public int cFreq;
            public HlpfApproximation filterType;
            public bool bypass;
        }

        /// <summary>
        /// ENUM_HPF is 0, so a default-initialised tHlpfParam is a high-pass filter.
        /// </summary>
        public enum HlpfPassKind
        {
            ENUM_HPF = 0,
            ENUM_LPF = 1
        };

        public struct DSP_HlpParam
        {
            public tHlpfParam[] HlpParam;
        }
        public int FilterLength;
        public uint SAMPLING_RATE;

        public float SqrtTwo;

        public float c_LOG_10;

        /// <summary>
        /// Always 0 here, so any loop bounded by this count runs no equalizer bands.
        /// </summary>
        private int PEQ_NUM
        {
            get { return 0; }
        }

        /// <summary>
        /// Always 0 as well, which leaves the crossover stage count at zero too.
        /// </summary>
        private int HLPF_NUM
        {
            get { return 0; }
        }

        public tEqParam[] EqParams;
        public tHlpfParam[] HlpfParams;

        /// <summary>
        /// Each stage writes its own magnitude and phase arrays, which are later combined into
        /// Output_Mag and Output_Phase.
        /// </summary>
        private double[] Mag_hlpf;
        private double[] Phase_hlpf;
        private double[] Mag_peq;
        private double[] Phase_peq;
        private double[] Output_Mag;
        private double[] Output_Phase;

        public double[] Magnitudes;
        public double[] Phases;

        /// <summary>
        /// One coefficient set per equalizer band, while a crossover gets an array of stages,
        /// because its order can exceed two.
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

        }

        //---------------------------------------------------------------------------
        ///<summary>
        /// Low-shelf Filter
        ///</summary>
        //---------------------------------------------------------------------------
        void CalcLowShelfFilterCoeff(int cFreq, float gain, float Q, ref tBiquadCoeff biquad)
        {

        }

        //---------------------------------------------------------------------------
        ///<summary>
        /// High-shelf Filter
        ///</summary>
        //---------------------------------------------------------------------------
        void CalcHighShelfFilterCoeff(int cFreq, float gain, float Q, ref tBiquadCoeff biquad)
        {

        }

        //---------------------------------------------------------------------------
        ///<summary>
        /// 1-order LP Filter
        ///</summary>
        //---------------------------------------------------------------------------
        void Calc1orderLowPassFilterCoeff(int cFreq, ref tBiquadCoeff biquad)
        {

        }

        //---------------------------------------------------------------------------
        ///<summary>
        /// 1-order HP Filter
        ///</summary>
        //---------------------------------------------------------------------------
        void Calc1orderHighPassFilterCoeff(int cFreq, ref tBiquadCoeff biquad)
        {

        }

        //---------------------------------------------------------------------------
        ///<summary>
        /// 1-order All Pass Filter
        ///</summary>
        //---------------------------------------------------------------------------
        void Calc1orderAllPassFilterCoeff(float cFreq, ref tBiquadCoeff biquad)
        {

        }

        //---------------------------------------------------------------------------
        ///<summary>
        /// 2-order All Pass Filter
        ///</summary>
        //---------------------------------------------------------------------------
        void Calc2orderAllPassFilterCoeff(float cFreq, float Q, ref tBiquadCoeff biquad)
        {

        }

        //---------------------------------------------------------------------------
        ///<summary>
        /// 2-order LP Filter
        ///</summary>
        //---------------------------------------------------------------------------
        void Calc2orderLowPassFilterCoeff(float cFreq, float Q, ref tBiquadCoeff biquad)
        {

        }

        //---------------------------------------------------------------------------
        ///<summary>
        /// 2-order HP Filter
        ///</summary>
        //---------------------------------------------------------------------------
        void Calc2orderHighPassFilterCoeff(float cFreq, float Q, ref tBiquadCoeff biquad)
        {

        }

        void Calc1orderLPFCoeff(float cFreq, float d, ref tBiquadCoeff biquad)
        {

        }

        void Calc1orderHPFCoeff(float cFreq, float d, ref tBiquadCoeff biquad)
        {

        }

        void Calc2orderLPFCoeff(float cFreq, float k, float c, ref tBiquadCoeff biquad)
        {

        }

        void Calc2orderHPFCoeff(float cFreq, float k, float c, ref tBiquadCoeff biquad)
        {

        }

        //---------------------------------------------------------------------------
        ///<summary>
        /// 2-order Band Pass Filter
        ///</summary>
        //---------------------------------------------------------------------------
        void Calc2orderBandPassFilterCoeff(float cFreq, float Q, ref tBiquadCoeff biquad)
        {

        }

        //---------------------------------------------------------------------------
        ///<summary>
        /// 2-order Band Stop Filter
        ///</summary>
        //---------------------------------------------------------------------------
        void Calc2orderBandStopFilterCoeff(int cFreq, float Q, ref tBiquadCoeff biquad)
        {

        }

        //---------------------------------------------------------------------------
        ///<summary>
        /// 2-order Notch Filter
        ///</summary>
        //---------------------------------------------------------------------------
        void CalcNotchFilterCoeff(float cFreq, float Q, ref tBiquadCoeff biquad)
        {

        }

        void CalcPhaseFilterCoeff(float cFreq, float degree, ref tBiquadCoeff biquad)
        {

        }

        void CalcEllipticLowPassFilterCoeff(float cFreq, ref tBiquadCoeff biquad)
        {

        }

        void CalcEllipticHighPassFilterCoeff(float cFreq, ref tBiquadCoeff biquad)
        {

        }

        void Eqparam2BiquadCoeff(tEqParam eq, ref tBiquadCoeff biquad)
        {

        }

        /// <summary>
        /// The crossover calculators take the stage array by ref, so the callee can replace the
        /// array, not only fill it.
        /// </summary>
        void CalcButterworthFilterCoeff(tHlpfParam hlpf, ref tBiquadCoeff[] biquad)
        {

        }

        /// <summary>
        /// Static and fed an explicit sample rate, so it reads no instance state. It returns 0 and
        /// takes sos as a two-dimensional array.
        /// </summary>
        static int bessels(int n, int fc, uint fs, int type, double[,] sos)
        {
            return 0;
        }

        void CalcBesselFilterCoeff(tHlpfParam hlpf, ref tBiquadCoeff[] biquad)
        {

        }

        void CalcLinkwitzFilterCoeff(tHlpfParam hlpf, ref tBiquadCoeff[] biquad)
        {

        }

        /// <summary>
        /// Wraps the stage array so that each crossover keeps its own variable-length list of
        /// biquads.
        /// </summary>
        public struct HlpfCoefficients
        {
            public tBiquadCoeff[] filter;
        }

        void HlpfParam2Coeff(tHlpfParam hlpf, ref HlpfCoefficients hlpfCoeff)
        {

        }

        void BiquadCoeffInit(ref tBiquadCoeff biquad)
        {

        }

        void biquad_freqz(tBiquadCoeff biquad, double[] Mag, double[] Phase)
        {

        }

        void HLPF_freqz(tHlpfParam hlpf, tBiquadCoeff[] hlpfcoeff, double[] Mag, double[] Phase)
        {

        }

        /// <summary>
        /// The name says multiply and sum: magnitudes combine as a product and phases as a sum
        /// across cascaded stages.
        /// </summary>
        void Biquad_Multipy_Sum(double[] OutFilter_Mag, double[] OutFilter_Phase, double[] InFilter_Mag, double[] InFilter_Phase)
        {

        }

        public void FilterCurve()
        {


        }

        int main()
        {
            return 0;
        }
    }
}
