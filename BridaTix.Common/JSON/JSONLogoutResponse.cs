/*
 * Declares a reply with no payload, tagged RequestType.Logout_reply, that adds a token, name,
 * icon, status and preference dictionary. These properties lack JsonProperty attributes, so they
 * serialise under their C# names, such as clientToken and fullName.
 */
using System.Collections.Generic;

namespace BridaTix.Common.JSON
{
    public class JSONLogoutResponse : JSONEmptyRequest
    {
        public JSONLogoutResponse()
            : base(RequestType.Logout_reply)
        {
        }
        public string clientToken { get; set; }
        public string fullName { get; set; }
        public string iconName { get; set; }
        public int status { get; set; }
        public Dictionary<string, string> preferences { get; set; }
    }
}
