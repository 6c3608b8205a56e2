/*
 * Holds the mac and channel keys of a hang-up message. Neither property has its own null handling,
 * so nulls follow the serializer's settings.
 */
using Newtonsoft.Json;

namespace BridaTix.Common.JSON
{
	public class JSONCallHangUp
	{
		#region Properties
		[JsonProperty(Order = 1, PropertyName = "mac")]
		public string MacAddress { get; set; }

		[JsonProperty(Order = 2, PropertyName = "channel")]
		public string Channel { get; set; }
		#endregion //Properties
	}
}
