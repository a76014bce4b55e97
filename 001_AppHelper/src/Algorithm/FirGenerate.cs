using System.Windows;
using System.Windows.Controls;

namespace AppHelper.Algorithm
{
    /// <summary>
    /// Shared static state: every caller sees the same sample rate and working fields, so
    /// concurrent designs can interfere.
    /// </summary>
    public static class FirGenerate
    {
        private static int N = 512;
        /// <summary>
        /// Public and writable. Changing it affects every design made after the change.
        /// </summary>
        public static int SampleRate = 48000;

        /// <summary>
        /// Always returns 0, whatever SampleRate holds.
        /// </summary>
        private static double FsDiv
        {
            get { return 0; }
        }

        /// <summary>
        /// Holds 1/pi, so that division by pi becomes multiplication.
        /// </summary>
        private static double piDiv = 0.31830988618379;
        private static double pi = 3.1415926535898;
        /// <summary>
        /// pi2m is 2*pi and pi4m is 4*pi, as window terms use these multiples.
        /// </summary>
        private static double pi2m = 2 * 3.1415926535898;
        private static double pi4m = 4 * 3.1415926535898;


        /// <summary>
        /// These are plain ints, not an enum, so the compiler cannot reject an out-of-range band or
        /// window value.
        /// </summary>
        public static int LOWPASS = 0;
        public static int HIGHPASS = 1;
        public static int BANDPASS = 2;
        public static int BANDSTOP = 3;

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

        /// <summary>
        /// Static scratch fields keep their values between calls.
        /// </summary>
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

        public static float Bessel0(float x)
        {
            return 0;
        }

        public static float Kaiser(int i, int n, float beta)
        {
            return 0;
        }

        /// <summary>
        /// The type argument takes one of the window constants above. beta only applies to the
        /// Kaiser-style windows.
        /// </summary>
        public static float Window(int type, int n, int i, float beta)
        {
            return 0;
        }

        /// <summary>
        /// band and wn take the constants above. It returns null here.
        /// </summary>
        public static float[] Firwin(int n, int band, float fl, float fh, int wn, float As)
        {
            return null;
        }
    }
}
