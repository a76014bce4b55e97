namespace DevOperate
{
    /// <summary>
    /// Errors of the device operations, by name.
    /// </summary>
    public enum ErrorCode
    {
        /// <summary>A FIR write with no coefficients.</summary>
        FIRData_IsNull,
    }
}
