/*
 * Passes Vpbx_monitor_started with a payload typed as a list of JSONVPbxUpdate rather than a
 * single object.
 */
using System.Collections.Generic;

namespace BridaTix.Common.JSON
{
    public class JSONVPbxMonitorStartedResponse : JSONRequest<List<JSONVPbxUpdate>>
    {
        public JSONVPbxMonitorStartedResponse() : base(RequestType.Vpbx_monitor_started) { }
    }
}
