/*
 * Passes PbxExtGetCfBackup to the request base, with a JSONAPIPbxCf payload shared by the other Cf
 * requests.
 */
using Newtonsoft.Json;
namespace BridaTix.Common.JSON
{
    public class JSONAPIPbxExtGetCfBackupResponse : JSONAPIRequest<JSONAPIPbxCf>
    {
        public JSONAPIPbxExtGetCfBackupResponse() : base(APIRequestType.PbxExtGetCfBackup) { }
    }
}
