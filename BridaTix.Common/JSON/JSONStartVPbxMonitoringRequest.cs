/*
 * SendStartMonitoringRequest sends this bodiless message for the Vpbx_monitor_start action.
 */
namespace BridaTix.Common.JSON
{
    public class JSONStartVPbxMonitoringRequest : JSONEmptyRequest
    {
        public JSONStartVPbxMonitoringRequest()
            : base(RequestType.Vpbx_monitor_start)
        {
        }
    }
}
