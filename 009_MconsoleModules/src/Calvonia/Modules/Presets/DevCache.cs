using System;
using System.Collections.Generic;

namespace Calvonia.Modules
{
    /// <summary>
    /// The data each of the 12 device preset slots holds on the PC (its curve, x values, time and
    /// axis), and the value range that a saved slot is kept in.
    /// </summary>
    public class DevCache
    {
        public static DevCache Instance { get; } = new DevCache();

        public DevDataCache DevDataCache { get; } = new DevDataCache();
    }

    public class DevDataCache
    {
        public Tuple<double[], double?>[] Curve { get; } = new Tuple<double[], double?>[12];
        public double[] ExposureTime { get; } = new double[12];
        public double[][] SpectralXAxis { get; } = new double[12][];
        public List<double>[] XCorValue { get; } = new List<double>[12];
        public double Max { get; set; } = double.MaxValue;
        public double Min { get; set; } = double.MinValue;
        public double Max30000 { get; set; } = double.MaxValue;
        public double Min30000 { get; set; } = double.MinValue;

        public void ResetByIndex(int index)
        {
            Curve[index] = null;
            ExposureTime[index] = 0;
            SpectralXAxis[index] = null;
            XCorValue[index] = null;
        }

        /// <summary>
        /// Keeps a slot's data, its y values held within [min, max].
        /// </summary>
        public void Set(int index, List<double> xvalue, double[] yvalue, double maxvalue, double minvalue, double lighttime, double? center)
        {
            double[] kept = yvalue == null ? null : Array.ConvertAll(yvalue, y => Math.Min(maxvalue, Math.Max(minvalue, y)));
            Curve[index] = kept == null ? null : Tuple.Create(kept, center);
            XCorValue[index] = xvalue;
            SpectralXAxis[index] = xvalue?.ToArray();
            ExposureTime[index] = lighttime;
        }
    }
}
