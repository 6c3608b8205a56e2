/*
 * Passes Vpbx_monitor_stop to the JSONEmptyRequest base instead of to a payload-typed request.
 */
namespace BridaTix.Common.JSON
{
	public class JSONStopVPbxMonitoringRequest : JSONEmptyRequest
	{
		public JSONStopVPbxMonitoringRequest() : base(RequestType.Vpbx_monitor_stop) { }
	}
}
