/*
 * Converts a cascade of four second-order sections into FIR taps by sampling their combined
 * frequency response. EqToFir packs the coefficients. coef_BA2HW multiplies the per-section
 * numerator and denominator responses at N = 1023 equally spaced angles and divides the two. HW2hn
 * takes an inverse DFT of that response, centres the result and applies a window. coef_BA2HW
 * writes the static arrays hR, hI and thetak, so overlapping calls share those arrays.
 */
using System;

namespace AppHelper.Algorithm
{
    public class EQ2FirOpr
    {
        /// <summary>
        /// The number of sections read from in_coeff. Each row must hold b0, b1, b2, a1 and a2 in
        /// that order, with a0 taken as 1.
        /// </summary>
        static int IIR_SEC = 4;
        static int FIR_LEN = 1024;
        /// <summary>
        /// Serves as both the number of frequency points and the number of taps written: 1023, one
        /// less than FIR_LEN.
        /// </summary>
        static int N = FIR_LEN - 1;

        /// <summary>
        /// Static scratch for the denominator response; coef_BA2HW leaves the reciprocal of that
        /// response here.
        /// </summary>
        static double[] hR = new double[N];
        static double[] hI = new double[N];
        static double[] W_re = new double[N / 2];
        static double[] W_im = new double[N / 2];
        /// <summary>
        /// The angle of each frequency point, 2π·j/N, filled by coef_BA2HW.
        /// </summary>
        static double[] thetak = new double[N];

        public static double[] EqToFir(double[][] in_coeff)
        {
            int i;
            var B = new double[IIR_SEC * 3];
            var A = new double[IIR_SEC * 3];

            // The window parameter. Only the Kaiser window reads it, so with the Hanning choice
            // its value has no effect.
            var As = 0.0;
            var wn = 3; // hanning manner:3
            // HW2hn fills only the first N = 1023 taps, so the last of the 1024 entries stays 0.
            var fir = new double[FIR_LEN];

            for (i = 0; i < IIR_SEC; ++i)
            {
                // Coefficients are stored section by section (b0, b1, b2), as coef_BA2HW reads
                // them.
                B[3 * i] = in_coeff[i][0];
                B[3 * i + 1] = in_coeff[i][1];
                B[3 * i + 2] = in_coeff[i][2];
                // Each section's leading denominator coefficient is fixed at 1.
                A[3 * i] = 1.0;
                A[3 * i + 1] = in_coeff[i][3];
                A[3 * i + 2] = in_coeff[i][4];
            }

            // The response goes into its own arrays: coef_BA2HW works on hR and hI for the
            // denominator.
            var R = new double[N];
            var I = new double[N];
            coef_BA2HW(B, A, R, I, (uint)(IIR_SEC * 1));
            HW2hn(R, I, fir, wn, As, (uint)N);
            return fir;
        }

        /// <summary>
        /// Sums the first 26 terms of the series Σ (x²/4)^k/(k!)², which is the modified Bessel
        /// function I0. x = 0 gives 1, and x = 2 gives about 2.2796.
        /// </summary>
        private static double bessel0(double x)
        {
            var y = 0.0;
            int k;
            var s = 1.0;
            var ds = 1.0;
            for (k = 0; k < 25; k++)
            {
                ds *= 0.25 * x * x / (double)((k + 1) * (k + 1));
                s = s + ds;
                y = s;
            }

            return y;
        }

        /// <summary>
        /// Returns the Kaiser weight I0(πβ·√(1 − (2(i − M/2)/M)²))/I0(πβ), with M = n − 1. The
        /// centre i = M/2 gives 1, and the two ends give 1/I0(πβ).
        /// </summary>
        private static double kaiser(int i, int n, double beta)
        {
            double j1, j2;
            int M = n - 1; //阶数
            j1 = bessel0(Math.PI * beta * Math.Sqrt(1.0 - 4.0 * (i - M / 2.0) * (i - M / 2.0) / (M * M)));
            j2 = bessel0(Math.PI * beta);
            return j1 / j2;
        }

        /// <summary>
        /// Returns the weight of point i for the given window type, using N = n − 1 as the span.
        /// With n = 1023, the Hanning weight is 0 at i = 0 and 1 at i = 511. Any type outside 0 to
        /// 5 returns 0, which zeroes every tap.
        /// </summary>
        private static double window(int type, int n, int i, double beta)
        {
            int N;
            N = n - 1;
            switch (type)
            {
                case 0: //Rectangle window
                    {
                        return 1.0;
                    }

                case 1: //Hamming window
                    {
                        return 0.54 - 0.46 * Math.Cos(2 * Math.PI * i / N);
                    }

                case 2: //Bartlett window
                    {
                        return 1.0 - 2.0 * Math.Abs(i - N / 2) / N;
                    }

                case 3: //Hanning window
                    {
                        return 0.5 * (1.0 - Math.Cos(2.0 * Math.PI * i / N));
                    }

                case 4: //Blackman window
                    {
                        return 0.42 - 0.5 * Math.Cos(2.0 * Math.PI * i / N) + 0.08 * Math.Cos(4.0 * Math.PI * i / N);
                    }

                case 5: //Kaiser window
                    {
                        return kaiser(i, n, beta);
                    }

                default:
                    break;
            }

            return 0;
        }

        private static void ComTwoHw(double[] HR_A, double[] HI_A, double[] HR_B, double[] HI_B, double[] HR, double[] HI, uint M)
        {
            for (int n = 0; n < M; n++)
            {
                // Complex multiplication done element by element. The output may be the same
                // arrays as input A, because both parts are worked out before either is written.
                var re = HR_A[n] * HR_B[n] - HI_A[n] * HI_B[n];
                HI[n] = HR_A[n] * HI_B[n] + HR_B[n] * HI_A[n];
                HR[n] = re;
            }
        }

        private static void coef_BA2HW(double[] B, double[] A, double[] R, double[] I, uint M)
        {
            var j = 0;
            var pR = new double[N];
            var pI = new double[N];
            var R1 = new double[N];
            var I1 = new double[N];
            var R2 = new double[N];

            #region 计算M阶分子的幅度和相位

            for (j = 0; j < N; j++)
                R[j] = 1;
            for (j = 0; j < N; j++)
                I[j] = 0;


            // cos θ, sin θ and cos 2θ are tabulated once; sin 2θ is formed as 2·sin θ·cos θ inside
            // the products.
            for (j = 0; j < N; j++)
            {
                thetak[j] = 2 * Math.PI * j / N;
                R1[j] = Math.Cos(thetak[j]);
                I1[j] = Math.Sin(thetak[j]);
                R2[j] = Math.Cos(thetak[j] * 2);
            }

            // M sections are evaluated in turn, each from three consecutive entries of B starting
            // at 3·j: the product is multiplied by b0 + b1·e^-jθ + b2·e^-2jθ.
            for (j = 0; j < M; j++)
            {
                // The previous product is copied first, because R is overwritten while the
                // imaginary update below still needs its old values.
                for (int k = 0; k < N; k++)
                {
                    pR[k] = R[k];
                }

                for (int k = 0; k < N; k++)
                {
                    pI[k] = I[k];
                }

                // Multiplying p by c − j·s, with c = b0 + b1·cos θ + b2·cos 2θ and s = b1·sin θ +
                // b2·sin 2θ, gives the real part pR·c + pI·s and the imaginary part pI·c − pR·s.
                // Example: a single section 1, 1, 0 at θ = 0 gives 2 + 0j.
                for (int k = 0; k < N; k++)
                {
                    R[k] = pR[k] * (B[j * 3] + B[j * 3 + 1] * R1[k] + B[j * 3 + 2] * R2[k])
                     + pI[k] * (B[j * 3 + 1] * I1[k] + B[j * 3 + 2] * 2 * R1[k] * I1[k]);
                }

                for (int k = 0; k < N; k++)
                {
                    I[k] = pI[k] * (B[j * 3] + B[j * 3 + 1] * R1[k] + B[j * 3 + 2] * R2[k])
                         - pR[k] * (B[j * 3 + 1] * I1[k] + B[j * 3 + 2] * 2 * R1[k] * I1[k]);
                }
            }
            #endregion
            #region 计算M阶分母的幅度和相位

            // The denominator starts again from 1 + 0j and is built in the static hR and hI by the
            // same multiplication, using A.
            for (j = 0; j < N; j++)
                hR[j] = 1;
            for (j = 0; j < N; j++)
                hI[j] = 0;

            var tempR = new double[N];
            var tempI = new double[N];
            for (j = 0; j < N; j++)
                tempR[j] = 1;
            for (j = 0; j < N; j++)
                tempI[j] = 0;

            for (j = 0; j < M; j++)
            {
                for (int k = 0; k < N; k++)
                {
                    tempR[k] = hR[k];
                }

                for (int k = 0; k < N; k++)
                {
                    tempI[k] = hI[k];
                }

                for (int k = 0; k < N; k++)
                {
                    hR[k] = tempR[k] * (A[j * 3] + A[j * 3 + 1] * R1[k] + A[j * 3 + 2] * R2[k])
                        + tempI[k] * (A[j * 3 + 1] * I1[k] + A[j * 3 + 2] * 2 * R1[k] * I1[k]);
                }

                for (int k = 0; k < N; k++)
                {
                    hI[k] = tempI[k] * (A[j * 3] + A[j * 3 + 1] * R1[k] + A[j * 3 + 2] * R2[k])
                        - tempR[k] * (A[j * 3 + 1] * I1[k] + A[j * 3 + 2] * 2 * R1[k] * I1[k]);
                }
            }
            #endregion
            #region 计算M阶分子分母复合后的频域响应

            // The numerator is divided by the denominator: multiplied by its reciprocal.
            for (j = 0; j < N; j++)
            {
                // A denominator of 0 at some angle makes mag2 zero, so the reciprocal at that
                // point becomes infinite or NaN.
                var mag2 = hR[j] * hR[j] + hI[j] * hI[j];
                (hR[j], hI[j]) = (hR[j] / mag2, -hI[j] / mag2);
            }
            ComTwoHw(R, I, hR, hI, R, I, (uint)N);

            #endregion
        }

        /// <summary>
        /// Returns the index of the highest set bit, floor(log2 n), for n ≥ 1: 1024 gives 10 and
        /// 1023 gives 9. Zero gives −1, and so does any negative n, because shifting it right never
        /// reaches 0.
        /// </summary>
        private static int log_2(int n)
        {
            int m;
            for (m = 0; m < 32; m++)
            {
                if ((n >> m) == 0)
                {
                    return (m - 1);
                }
            }

            return (-1);
        }

        /// <summary>
        /// Reverses the low numbits bits of inp and drops any higher bits; with 3 bits, 1 becomes 4
        /// and 6 becomes 3.
        /// </summary>
        private static int bitrev(int inp, int numbits)
        {
            int i, irev = 0;
            for (i = 0; i < numbits; ++i)
            {
                irev = (irev << 1) | (inp & 1);
                inp >>= 1;
            }

            return (irev);
        }

        /// <summary>
        /// Reorders x by bit-reversed index; the j &lt; k test makes each pair swap only once. n
        /// must be a power of two, because for other n a reversed index can exceed n − 1.
        /// </summary>
        private static void bit_rev(double[] x, int n)
        {
            int j, k;
            int l = log_2(n);
            for (j = 0; j < n; j++)
            {
                k = bitrev(j, l);
                if (j < k)
                {
                    var temp = x[j];
                    x[j] = x[k];
                    x[k] = temp;
                }
            }
        }

        /// <summary>
        /// Fills n entries with e^(+j2πi/n), starting from 1 + 0j; both arrays need at least n
        /// entries.
        /// </summary>
        private static void compute_W(int n, double[] W_re, double[] W_im)
        {
            var i = 0;
            var mpi = 2 * Math.PI;
            var ang = mpi / n;
            W_re[0] = 1;
            W_im[0] = 0;
            for (i = 1; i < n; i++)
            {
                W_re[i] = Math.Cos(i * ang);
                W_im[i] = Math.Sin(i * ang);
            }
        }

        /// <summary>
        /// Copies n values from y and zeroes the next n, so x needs 2n entries.
        /// </summary>
        private static void out_rev(double[] x, double[] y, int n)
        {
            int j;
            for (j = 0; j < n; j++)
                x[j] = y[j];
            for (j = n; j < 2 * n; j++)
                x[j] = 0;
        }

        private static void fft(int n, double[] A_re, double[] A_im, double[] W_re, double[] W_im)
        {
            int n2 = n / 2;
            var cos = new double[n2];
            var sin = new double[n2];

            var ir = 0;
            var i = 0;
            var kk = 0;
            var iw = 0;
            var i3 = 0;

            var t1_re_o = 0.0;
            var t1_im_o = 0.0;
            var temp1 = 0.0;
            var temp2 = 0.0;
            var temp1_1 = 0.0;
            var temp2_1 = 0.0;
            for (i = 0; i < n2; i++)
            {
                iw = i;
                temp1 = W_re[iw];
                temp2 = W_im[iw];
                temp1_1 = A_re[i + n2] * temp1;
                temp2_1 = A_im[i + n2] * temp2;

                t1_re_o = temp1_1 - temp2_1;
                cos[i] = t1_re_o;

                temp1_1 = A_re[i + n2] * temp2;
                temp2_1 = A_im[i + n2] * temp1;
                t1_im_o = temp1_1 + temp2_1;
                sin[i] = t1_im_o;

                A_re[i + n2] = A_re[i] - t1_re_o;
                A_im[i + n2] = A_im[i] - t1_im_o;
                A_re[i] = A_re[i] + t1_re_o;
                A_im[i] = A_im[i] + t1_im_o;
            }

            for (i = n2; i < 2 * n2; i++)
            {
                iw = 2 * (i - n2);
                temp1 = W_re[iw];
                temp2 = W_im[iw];
                temp1_1 = A_re[i + n2] * temp1;
                temp2_1 = A_im[i + n2] * temp2;

                t1_re_o = temp1_1 - temp2_1;
                cos[i] = t1_re_o;

                temp1_1 = A_re[i + n2] * temp2;
                temp2_1 = A_im[i + n2] * temp1;
                t1_im_o = temp1_1 + temp2_1;
                sin[i] = t1_im_o;

                A_re[i + n2] = A_re[i] - t1_re_o;
                A_im[i + n2] = A_im[i] - t1_im_o;
                A_re[i] = A_re[i] + t1_re_o;
                A_im[i] = A_im[i] + t1_im_o;
            }

            for (i = 2 * n2; i < 3 * n2; i++)
            {
                iw = 3 * (i - 2 * n2);
                temp1 = W_re[iw];
                temp2 = W_im[iw];
                temp1_1 = A_re[i + n2] * temp1;
                temp2_1 = A_im[i + n2] * temp2;

                t1_re_o = temp1_1 - temp2_1;
                cos[i - 2 * n2] = t1_re_o;

                temp1_1 = A_re[i + n2] * temp2;
                temp2_1 = A_im[i + n2] * temp1;
                t1_im_o = temp1_1 + temp2_1;
                sin[i - 2 * n2] = t1_im_o;

                A_re[i + n2] = A_re[i] - t1_re_o;
                A_im[i + n2] = A_im[i] - t1_im_o;
                A_re[i] = A_re[i] + t1_re_o;
                A_im[i] = A_im[i] + t1_im_o;
            }

            for (i = 3 * n2; i < 4 * n2; i++)
            {
                iw = i - 3 * n2;
                temp1 = W_re[iw];
                temp2 = W_im[iw];
                temp1_1 = A_re[i + n2] * temp1;
                temp2_1 = A_im[i + n2] * temp2;

                t1_re_o = temp1_1 - temp2_1;
                cos[i - 2 * n2] = t1_re_o;

                temp1_1 = A_re[i + n2] * temp2;
                temp2_1 = A_im[i + n2] * temp1;
                t1_im_o = temp1_1 + temp2_1;
                sin[i - 2 * n2] = t1_im_o;

                A_re[i + n2] = A_re[i] - t1_re_o;
                A_im[i + n2] = A_im[i] - t1_im_o;
                A_re[i] = A_re[i] + t1_re_o;
                A_im[i] = A_im[i] + t1_im_o;
            }

            for (i = 0; i < n2; i++)
            {
                kk = i;
                A_re[kk] = A_re[i];
                A_im[kk] = A_im[i];
            }

            if (n <= 4)
            {
                return;
            }

            var n3 = 0;
            var n4 = n / 4;

            ir = 1;
            i3 = n4;
            while (true)
            {
                for (i = 0; i < n4; i++)
                {
                    iw = 0;
                    temp1 = W_re[iw];
                    temp2 = W_im[iw];

                    n3 = i * 2;
                    temp1_1 = A_re[n3 + i3] * temp1;
                    temp2_1 = A_im[n3 + i3] * temp2;

                    t1_re_o = temp1_1 - temp2_1;
                    cos[i] = t1_re_o;

                    temp1_1 = A_re[n3 + i3] * temp2;
                    temp2_1 = A_im[n3 + i3] * temp1;
                    t1_im_o = temp1_1 + temp2_1;
                    sin[i] = t1_im_o;

                    A_re[n3 + i3] = A_re[n3] - t1_re_o;
                    A_im[n3 + i3] = A_im[n3] - t1_im_o;
                    A_re[n3] = A_re[n3] + t1_re_o;
                    A_im[n3] = A_im[n3] + t1_im_o;
                }

                for (i = n4; i < 2 * n4; i++)
                {
                    iw = 2 * (i - n4);
                    temp1 = W_re[iw];
                    temp2 = W_im[iw];

                    n3 = i * 2;
                    temp1_1 = A_re[n3 + i3] * temp1;
                    temp2_1 = A_im[n3 + i3] * temp2;

                    t1_re_o = temp1_1 - temp2_1;
                    cos[i] = t1_re_o;

                    temp1_1 = A_re[n3 + i3] * temp2;
                    temp2_1 = A_im[n3 + i3] * temp1;
                    t1_im_o = temp1_1 + temp2_1;
                    sin[i] = t1_im_o;

                    A_re[n3 + i3] = A_re[n3] - t1_re_o;
                    A_im[n3 + i3] = A_im[n3] - t1_im_o;
                    A_re[n3] = A_re[n3] + t1_re_o;
                    A_im[n3] = A_im[n3] + t1_im_o;
                }

                for (i = 2 * n4; i < 3 * n4; i++)
                {
                    iw = 3 * (i - 2 * n4);
                    temp1 = W_re[iw];
                    temp2 = W_im[iw];

                    n3 = i * 2;
                    temp1_1 = A_re[n3 + i3] * temp1;
                    temp2_1 = A_im[n3 + i3] * temp2;

                    t1_re_o = temp1_1 - temp2_1;
                    cos[i] = t1_re_o;

                    temp1_1 = A_re[n3 + i3] * temp2;
                    temp2_1 = A_im[n3 + i3] * temp1;
                    t1_im_o = temp1_1 + temp2_1;
                    sin[i] = t1_im_o;

                    A_re[n3 + i3] = A_re[n3] - t1_re_o;
                    A_im[n3 + i3] = A_im[n3] - t1_im_o;
                    A_re[n3] = A_re[n3] + t1_re_o;
                    A_im[n3] = A_im[n3] + t1_im_o;
                }

                for (i = 3 * n4; i < 4 * n4; i++)
                {
                    iw = i - 3 * n4;
                    temp1 = W_re[iw];
                    temp2 = W_im[iw];

                    n3 = i * 2;
                    temp1_1 = A_re[n3 + i3] * temp1;
                    temp2_1 = A_im[n3 + i3] * temp2;

                    t1_re_o = temp1_1 - temp2_1;
                    cos[i] = t1_re_o;

                    temp1_1 = A_re[n3 + i3] * temp2;
                    temp2_1 = A_im[n3 + i3] * temp1;
                    t1_im_o = temp1_1 + temp2_1;
                    sin[i] = t1_im_o;

                    A_re[n3 + i3] = A_re[n3] - t1_re_o;
                    A_im[n3 + i3] = A_im[n3] - t1_im_o;
                    A_re[n3] = A_re[n3] + t1_re_o;
                    A_im[n3] = A_im[n3] + t1_im_o;
                }

                for (i = 0; i < n4; i++)
                {
                    kk = 2 * i;
                    A_re[kk] = A_re[2 * i];
                    A_im[kk] = A_im[2 * i];
                    A_re[kk + 1] = A_re[2 * i + 1];
                    A_im[kk + 1] = A_im[2 * i + 1];
                }

                ir = ir + 1;
                n4 = n4 / 2;
                if (n4 == 1)
                {
                    break;
                }
            }
        }

        private static void HW2hn(double[] R, double[] I, double[] h, int wn, double As, uint M)
        {
            var j = 0;
            var i = 0;

            #region 计算Filter的时域响应(fft方法)

            var temp1 = 0.0;
            var temp2 = 0.0;
            var temp = 0.0;
            var a = new double[N / 2];
            var b = new double[N / 2];
            var A_re = new double[N];
            var A_im = new double[N];
            // The inverse DFT of the response, turned around the middle so the impulse response
            // is centred (linear phase) for the window below.
            dft_fun(R, I, A_re, A_im, N, 1);
            // dft_fun applies no scaling, so the inverse result is divided by N here.
            temp = 1.0 / N;
            for (j = 0; j < N; j++)
            {
                // Output index j goes to (j + 511) mod 1023: j = 0 lands at 511 and j = 512 at 0,
                // so time zero sits at the centre of h.
                h[(j + N / 2) % N] = temp * A_re[j];
            }
            #endregion
            #region 加窗

            int KnRow = 0;
            for (j = 0; j < N; j++)
            {
                // The window is evaluated on a folded index, so the two halves get mirrored
                // weights: j = 0 and j = 1022 both use index 0, and j = 511 uses 511, the peak.
                KnRow = j >= N / 2 ? N - j - 1 : j;
                h[j] = h[j] * window(wn, N, KnRow, As);
            }
            #endregion
        }

        /// <summary>
        /// Computes a direct DFT over m points in m² steps, about a million for m = 1023. For sign
        /// &gt; 0, each output is Σ in[k]·e^(+j2πnk/m), the inverse direction without the 1/m
        /// factor. sign = 0 sets sign_val to 0, which drops the imaginary-input terms.
        /// </summary>
        private static void dft_fun(double[] in_R, double[] in_I, double[] out_R, double[] out_I, int m, int sign)
        {
            int k, n;
            double sign_val = 0.0, angle;
            var c = new double[m];
            var s = new double[m];
            if (sign > 0)
                sign_val = 1.0;
            else if (sign < 0)
                sign_val = -1.0;
            for (k = 0; k < m; k++)
            {
                out_R[k] = 0;
                out_I[k] = 0;
            }

            for (n = 0; n < m; n++)
            {
                c[n] = Math.Cos(2 * Math.PI / m * n);
                s[n] = Math.Sin(2 * Math.PI / m * n);
            }

            for (n = 0; n < m; n++)
            {
                for (k = 0; k < m; k++)
                {
                    // The angle 2π·n·k/m repeats every m, so the tables are read at n·k mod m.
                    var nk = n * k % m;
                    out_R[n] = out_R[n] + in_R[k] * c[nk] - in_I[k] * sign_val * s[nk];
                    out_I[n] = out_I[n] + in_R[k] * s[nk] + in_I[k] * sign_val * c[nk];
                }
            }
        }
    }
}
