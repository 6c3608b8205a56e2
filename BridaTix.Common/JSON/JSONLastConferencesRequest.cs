/*
 * SendLastConferencesRequest sends this, with the starting date in its JSONTemporalData body.
 */
namespace BridaTix.Common.JSON
{
    public class JSONLastConferencesRequest : JSONRequest<JSONTemporalData>
    {
        public JSONLastConferencesRequest()
            : base(RequestType.Msg_conference_get_latest)
        {
        }
    }
}
