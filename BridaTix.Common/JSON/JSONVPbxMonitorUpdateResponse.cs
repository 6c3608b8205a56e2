/*
 * Vpbx_monitor_update frames are read into this class, and each one carries a single
 * JSONVPbxUpdate.
 */
namespace BridaTix.Common.JSON
{
    public class JSONVPbxMonitorUpdateResponse : JSONRequest<JSONVPbxUpdate>
    {
        public JSONVPbxMonitorUpdateResponse()
            : base(RequestType.Vpbx_monitor_update)
        {
        }
    }
}
