using Newtonsoft.Json;

namespace BridaTix.Common.JSON
{
    public class JSONAPIPbxSetCfBusyResponse : JSONAPIRequest<JSONAPINumberCf>
    {
        /// <summary>
        /// Pairs the JSONAPINumberCf payload with APIRequestType.PbxExtSetCfBusy through the base
        /// constructor.
        /// </summary>
        public JSONAPIPbxSetCfBusyResponse() : base(APIRequestType.PbxExtSetCfBusy) { }
    }
}
