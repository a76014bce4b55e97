using DevOperate;

namespace Mconsole.Commom.Interface
{
    /// <summary>
    /// Device customer ID checks of the customer ID page, made through the verifier.
    /// </summary>
    public static class CustomerVerifyChecks
    {
        /// <summary>
        /// True when the verifier accepts the ID as this software's device customer ID.
        /// </summary>
        public static bool IsDeviceCustomerId(this ICustomerVerify verify, string deviceId)
        {
            return !string.IsNullOrWhiteSpace(deviceId) && verify.Verify(Global.SoftwareCustomerID, deviceId).Success;
        }

        /// <summary>
        /// The device ID section is shown while the stored device ID is not accepted.
        /// </summary>
        public static bool EvaluateDeviceIdVisibility(this ICustomerVerify verify, string deviceId, Enum_Device_Type device)
        {
            return !verify.IsDeviceCustomerId(deviceId);
        }

        extension(ICustomerVerify verify)
        {
            /// <summary>
            /// True when the verifier accepts this software's customer ID with the devices' one.
            /// </summary>
            public bool IsLogin => verify.Verify(Global.SoftwareCustomerID, Global.DevicesCustomerID).Success;
        }

        /// <summary>
        /// The function, when the verifier does not accept this software (its fields are then not
        /// available); null when they are.
        /// </summary>
        public static string GetLimitedFunction(this ICustomerVerify verify, string function, System.Collections.Generic.IEnumerable<string> fields)
        {
            return verify.IsLogin ? null : function;
        }
    }
}
