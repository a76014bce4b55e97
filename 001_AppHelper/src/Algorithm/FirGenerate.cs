/*
 * Designs linear-phase FIR filters by the windowed-sinc method. Firwin builds the ideal impulse
 * response of a low-pass, high-pass, band-pass or band-stop from differences of low-pass sinc
 * kernels. It weights each tap by Window, which calls Kaiser and Bessel0 for the Kaiser window,
 * then divides all taps by the response magnitude at a reference frequency. Frequencies become
 * cycles per sample through FsDiv, so the static SampleRate must hold the target rate before
 * Firwin runs, and Firwin uses the static field j as its loop counter.
 */
using System;

namespace AppHelper.Algorithm
{
    public static class FirGenerate
    {
        private static int N = 512;
        public static int SampleRate = 48000;

        /// <summary>
        /// 1/SampleRate, to turn a frequency in Hz into cycles per sample.
        /// </summary>
        private static double FsDiv
        {
            get { return 1.0 / SampleRate; }
        }

        /// <summary>
        /// This is 1/pi, used by the sinc kernel in Firwin.
        /// </summary>
        private static double piDiv = 0.31830988618379;
        private static double pi = 3.1415926535898;
        private static double pi2m = 2 * 3.1415926535898;
        private static double pi4m = 4 * 3.1415926535898;


        /// <summary>
        /// Band codes for Firwin; any value other than 0, 1 or 2 builds band-stop taps.
        /// </summary>
        public static int LOWPASS = 0;
        public static int HIGHPASS = 1;
        public static int BANDPASS = 2;
        public static int BANDSTOP = 3;

        /// <summary>
        /// Window codes; RECTANGULAR and any code Window does not match give a weight of 1.
        /// </summary>
        public static int SINE = 0;
        public static int RECTANGULAR = 1;
        public static int TRIANGULAR = 2;
        public static int HANNING = 3;
        public static int HANMMING = 4;
        public static int BLACKMAN = 5;
        public static int KAISER = 6;
        public static int BLACKMAN_HARRIS = 7;
        public static int BLACKMAN_NUTTAL = 8;
        public static int KAISER_BESSEL = 9;
        public static int NUTTAL = 10;

        private static int j;
        private static int OrderNL1;
        private static int OrderNL2;
        private static int OrderNL3;
        private static int OrderNH1;
        private static int OrderNH2;
        private static int OrderNH3;

        private static float Gain1;
        private static float Gain2;
        private static float Gain3;

        /// <summary>
        /// The modified Bessel function I0, summed from its power series.
        /// </summary>
        public static float Bessel0(float x)
        {
            double sum = 1, term = 1;
            for (var k = 1; k < 30; k++)
            {
                // Each term of the sum of (x/2)^(2k)/(k!)^2 is the previous term times x^2/(4k^2),
                // summed over 29 terms; Bessel0(0) = 1.
                term *= x * x / (4.0 * k * k);
                sum += term;
            }
            return (float)sum;
        }

        public static float Kaiser(int i, int n, float beta)
        {
            // r runs from -1 at i = 0 to 1 at i = n - 1, so the ends weigh 1/I0(beta) and the
            // centre weighs 1.
            var r = 2.0 * i / (n - 1) - 1;
            return Bessel0((float)(beta * Math.Sqrt(1 - r * r))) / Bessel0(beta);
        }

        public static float Window(int type, int n, int i, float beta)
        {
            // x runs from 0 at the first tap to 1 at the last, and every window here is symmetric
            // about x = 0.5.
            var x = (double)i / (n - 1);
            double c1 = Math.Cos(pi2m * x), c2 = Math.Cos(pi4m * x), c3 = Math.Cos(3 * pi2m * x);
            if (type == SINE) return (float)Math.Sin(pi * x);
            if (type == TRIANGULAR) return (float)(1 - Math.Abs(2 * x - 1));
            if (type == HANNING) return (float)(0.5 - 0.5 * c1);
            if (type == HANMMING) return (float)(0.54 - 0.46 * c1);
            if (type == BLACKMAN) return (float)(0.42 - 0.5 * c1 + 0.08 * c2);
            if (type == KAISER) return Kaiser(i, n, beta);
            if (type == BLACKMAN_HARRIS) return (float)(0.35875 - 0.48829 * c1 + 0.14128 * c2 - 0.01168 * c3);
            if (type == BLACKMAN_NUTTAL) return (float)(0.3635819 - 0.4891775 * c1 + 0.1365995 * c2 - 0.0106411 * c3);
            if (type == KAISER_BESSEL) return (float)(0.40243 - 0.49804 * c1 + 0.09831 * c2 - 0.00122 * c3);
            if (type == NUTTAL) return (float)(0.355768 - 0.487396 * c1 + 0.144232 * c2 - 0.012604 * c3);
            return 1;
        }

        /// <summary>
        /// band and wn take the constants above. Windowed-sinc design of n taps: fl (Hz) is the
        /// cut-off of a low-pass or high-pass, fl and fh the edges of a band-pass or band-stop,
        /// and As the Kaiser beta. The taps are scaled to gain 1 at DC (low-pass, band-stop), at
        /// Nyquist (high-pass) or at the band centre (band-pass).
        /// </summary>
        public static float[] Firwin(int n, int band, float fl, float fh, int wn, float As)
        {
            // Edges are in cycles per sample (fl = 1000 at 48 kHz gives wl ≈ 0.0208), and centre
            // is the midpoint of the taps, so the kernel is symmetric about it.
            double wl = fl * FsDiv, wh = fh * FsDiv, centre = (n - 1) / 2.0;
            // Ideal low-pass tap with cut-off f is sin(2 pi f t)/(pi t), and 2f at t = 0; a
            // cut-off of 0.5 is Nyquist.
            Func<double, double, double> lowPass = (f, t) => t == 0 ? 2 * f : Math.Sin(pi2m * f * t) * piDiv / t;
            var h = new double[n];
            for (j = 0; j < n; j++)
            {
                var t = j - centre;
                // High-pass is the full band minus a low-pass, band-pass is the difference of two
                // low-passes, and band-stop is the full band minus the band-pass.
                if (band == LOWPASS) h[j] = lowPass(wl, t);
                else if (band == HIGHPASS) h[j] = lowPass(0.5, t) - lowPass(wl, t);
                else if (band == BANDPASS) h[j] = lowPass(wh, t) - lowPass(wl, t);
                else h[j] = lowPass(0.5, t) - lowPass(wh, t) + lowPass(wl, t);
                h[j] *= Window(wn, n, j, As);
            }
            // The reference frequency is 0 for low-pass and band-stop, 0.5 for high-pass, and the
            // band centre otherwise.
            var f0 = band == LOWPASS || band == BANDSTOP ? 0 : band == HIGHPASS ? 0.5 : (wl + wh) / 2;
            double re = 0, im = 0;
            for (j = 0; j < n; j++)
            {
                re += h[j] * Math.Cos(pi2m * f0 * (j - centre));
                im += h[j] * Math.Sin(pi2m * f0 * (j - centre));
            }
            // Gives |H(f0)| from the DTFT of the windowed taps; dividing by it yields exactly
            // unity gain at f0.
            var gain = Math.Sqrt(re * re + im * im);
            var taps = new float[n];
            for (j = 0; j < n; j++)
                taps[j] = (float)(h[j] / gain);
            return taps;
        }
    }
}
