/*
 * Server_closing message with no typed payload that adds a client token, full name, icon name,
 * status and a string-to-string preference map.
 */
using System.Collections.Generic;

namespace BridaTix.Common.JSON
{
    public class JSONServerClosingResponse : JSONEmptyRequest
    {
        public JSONServerClosingResponse() : base(RequestType.Server_closing) { }

        public string clientToken { get; set; }
        public string fullName { get; set; }
        public string iconName { get; set; }
        public int status { get; set; }
        public Dictionary<string, string> preferences { get; set; }
    }
}
