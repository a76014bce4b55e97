using System.Globalization;
using System.IO;
using System.Linq;

namespace Calvonia.Modules.ViewModels
{
    public static class MathCommon
    {
        /// <summary>
        /// The FIR coefficients of a preset file (one value a line); empty when the file is
        /// missing or holds anything else.
        /// </summary>
        public static float[] ReadPreset(string path)
        {
            if (!File.Exists(path)) return new float[0];
            string[] lines = File.ReadAllLines(path).Where(l => l.Trim().Length > 0).ToArray();
            float[] taps = new float[lines.Length];
            for (int i = 0; i < lines.Length; i++)
                if (!float.TryParse(lines[i], NumberStyles.Float, CultureInfo.InvariantCulture, out taps[i]))
                    return new float[0];
            return taps;
        }
    }
}
