/*
 * Carries one received API message: its command type, sender, parsed request content and extra
 * named string options.
 */
using System.Collections.Generic;
using BridaTix.Common.JSON;

namespace BridaTix.Common
{
    public class APIMessageReceivedEventArgs
    {
        public APIRequestType Command { get; set; }

        public string Sender { get; set; }

        public IJSONAPIRequest Content { get; set; }

        public Dictionary<string, string> AdditionalOptions { get; set; }
    }
}
