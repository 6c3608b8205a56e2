/*
 * Msg_room_topic_changed frames are read into this class, which has a JSONRoomInfo body.
 */
namespace BridaTix.Common.JSON
{
    public class JSONTopicChangedResponse : JSONRequest<JSONRoomInfo>
    {
        public JSONTopicChangedResponse()
            : base(RequestType.Msg_room_topic_changed)
        {
        }
    }
}
