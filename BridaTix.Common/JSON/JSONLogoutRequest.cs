/*
 * Passes Auth_logout to the JSONEmptyRequest base rather than to a payload-typed JSONRequest.
 */
namespace BridaTix.Common.JSON
{
	public class JSONLogoutRequest : JSONEmptyRequest
	{
		public JSONLogoutRequest() : base(RequestType.Auth_logout) { }
	}
}
