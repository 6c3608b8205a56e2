using Newtonsoft.Json;

namespace BridaTix.Common.JSON
{
    public class JSONAPIPbxExtVoicemailSetDataRequest : JSONAPIRequest<JSONAPIVoiceMailData>
    {
        /// <summary>
        /// Pairs JSONAPIVoiceMailData with APIRequestType.PbxExtVoicemailSetData through the base
        /// constructor.
        /// </summary>
        public JSONAPIPbxExtVoicemailSetDataRequest() : base(APIRequestType.PbxExtVoicemailSetData) { }
    }
}
