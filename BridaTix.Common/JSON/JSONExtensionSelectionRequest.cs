using Newtonsoft.Json;

namespace BridaTix.Common.JSON
{
    /// <summary>
    /// Selects an extension; for_all_clients "1" selects it for every client of the user.
    /// </summary>
    public class JSONExtensionSelectionRequest : JSONRequest<JSONExtension>
    {
        public JSONExtensionSelectionRequest()
            : base(RequestType.Vpbx_ext_select)
        {
        }

        [JsonProperty(Order = 7, PropertyName = "for_all_clients")]
        public string ForAllClients { get; set; }
    }
}
