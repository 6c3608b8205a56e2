/*
 * Header-only socket request asking for the available extensions.
 */
namespace BridaTix.Common.JSON
{
    public class JSONAvailableExtensionsRequest : JSONEmptyRequest
    {
        public JSONAvailableExtensionsRequest()
            : base(RequestType.Vpbx_ext_request)
        {
        }
    }
}
