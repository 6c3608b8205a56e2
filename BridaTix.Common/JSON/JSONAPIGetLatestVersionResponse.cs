namespace BridaTix.Common.JSON
{
    /// <summary>
    /// Reply to IMGetLatestVersion: the latest version and its download link.
    /// </summary>
    public class JSONAPIGetLatestVersionResponse : JSONAPIRequest<JSONAPILatestVersion>
    {
        public JSONAPIGetLatestVersionResponse() : base(APIRequestType.IMGetLatestVersion) { }
    }
}
