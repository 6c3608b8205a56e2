using Newtonsoft.Json;

namespace BridaTix.Common.JSON
{
    public class JSONAPIPbxExtVoicemailGetDataRequest : JSONAPIRequest<JSONAPIVoiceMailData>
    {
        /// <summary>
        /// Pairs the JSONAPIVoiceMailData payload with APIRequestType.PbxExtVoicemailGetData
        /// through the base constructor.
        /// </summary>
        public JSONAPIPbxExtVoicemailGetDataRequest() : base(APIRequestType.PbxExtVoicemailGetData) { }
    }
}
