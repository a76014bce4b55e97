/*
 * Subscription kinds as 16-bit codes: multicast is 0x02 and module is 0x03.
 */
namespace Mconsole.Commom.Communication.NetworkModule.CT_AES
{
    public enum SUBS_TYPE : ushort
    {
        TYPE_MULTICAST_SUBS = 0x02,
        TYPE_MODULE_SUBS = 0x03
    };
}
