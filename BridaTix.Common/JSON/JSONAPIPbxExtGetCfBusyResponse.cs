/*
 * Message typed as PbxExtGetCfBusy whose payload is a JSONAPIPbxCf.
 */
namespace BridaTix.Common.JSON
{
    public class JSONAPIPbxExtGetCfBusyResponse : JSONAPIRequest<JSONAPIPbxCf>
    {
        public JSONAPIPbxExtGetCfBusyResponse() : base(APIRequestType.PbxExtGetCfBusy) { }
    }
}
