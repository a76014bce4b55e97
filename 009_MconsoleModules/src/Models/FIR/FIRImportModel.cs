/*
 * Holds one imported row of frequency, magnitude and phase values.
 */
namespace Mconsole.Modules.Models.FIR
{
    public class FIRImportModel
    {
        public float FREQUENCY { get; set; }
        public float MAGNITUDE { get; set; }
        public float PHASE { get; set; }
    }
}
