/*
 * Account kind passed to IConnectionApiManager.SendAuthenticationRequest: CTI, USER or RESELLER.
 */
namespace BridaTix.Common
{
    public enum APIUserType
    {
        CTI = 0,
        USER = 1,
        RESELLER = 2
    }
}
