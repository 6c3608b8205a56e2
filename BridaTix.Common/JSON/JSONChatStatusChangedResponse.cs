/*
 * One JSONChatStatus message class with two types: Contact_online_status_update by default, or
 * Contact_online_status when forRequest is true.
 */
using Newtonsoft.Json;

namespace BridaTix.Common.JSON
{
    public class JSONChatStatusChangedResponse : JSONRequest<JSONChatStatus>
    {
        public JSONChatStatusChangedResponse(bool forRequest)
            : base(RequestType.Contact_online_status_update)
        {
            if (forRequest)
            {
                RequestActionType = RequestType.Contact_online_status;
            }
        }
    }
}
