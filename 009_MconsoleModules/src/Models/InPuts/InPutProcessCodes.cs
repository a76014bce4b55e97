namespace Mconsole.Modules.Models.InPuts
{
    // The function codes (FunctionConfiguration.function_code) of the input processes whose
    // tile is a placeholder bar.

    public static class InPutReverbProcess
    {
        public const string _InPutCode = "Reverb";
    }

    public static class InPutNRProcess
    {
        public const string _InPutCode = "ANC";
    }

    public static class InPutGateProcess
    {
        public const string _InPutCode = "NoiseGate";
    }

    public static class InPutCompProcess
    {
        public const string _InPutCode = "Compressor";
    }

    public static class InPutAGCProcess
    {
        public const string _InPutCode = "AGC";
    }
}
