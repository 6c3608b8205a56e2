/*
 * Passes Vpbx_ext_selected to the JSONRequest base, with a JSONExtension payload.
 */
namespace BridaTix.Common.JSON
{
	public class JSONExtensionSelectedResponse : JSONRequest<JSONExtension>
	{
		public JSONExtensionSelectedResponse() : base(RequestType.Vpbx_ext_selected) { }
	}
}
