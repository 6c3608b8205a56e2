/*
 * Declares the JSONRequest wrapper for a JSONTemporalData payload, tagged
 * RequestType.Msg_conference_get_history.
 */
namespace BridaTix.Common.JSON
{
    public class JSONConferenceHistoryRequest : JSONRequest<JSONTemporalData>
    {
        public JSONConferenceHistoryRequest()
            : base(RequestType.Msg_conference_get_history)
        {

        }
    }
}
