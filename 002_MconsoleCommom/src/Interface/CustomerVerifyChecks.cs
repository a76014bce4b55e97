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
    }
}
