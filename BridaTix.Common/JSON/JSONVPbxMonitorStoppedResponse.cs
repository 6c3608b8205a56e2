/*
 * Declares a reply with no payload, derived from JSONEmptyRequest and tagged
 * RequestType.Vpbx_monitor_stopped.
 */
namespace BridaTix.Common.JSON
{
    public class JSONVPbxMonitorStoppedResponse : JSONEmptyRequest
    {
        public JSONVPbxMonitorStoppedResponse() : base(RequestType.Vpbx_monitor_stopped)
        {

        }
    }
}
