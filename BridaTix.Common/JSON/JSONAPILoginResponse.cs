/*
 * Passes AuthRequest to the request base, with a username and password credentials payload.
 */
namespace BridaTix.Common.JSON
{
    public class JSONAPILoginResponse : JSONAPIRequest<JSONAPICredentials>
    {
        public JSONAPILoginResponse() : base(APIRequestType.AuthRequest) { }
    }
}
