/*
 * Message typed as PbxExtSetCfBackup whose payload is a JSONAPINumberCf.
 */
namespace BridaTix.Common.JSON
{
    public class JSONAPIPbxSetCfBackupResponse : JSONAPIRequest<JSONAPINumberCf>
    {
        public JSONAPIPbxSetCfBackupResponse() : base(APIRequestType.PbxExtSetCfBackup) { }
    }
}
