using System.ComponentModel;
using Newtonsoft.Json;

namespace BridaTix.Common.JSON
{
    /// <summary>
    /// Header of every socket message: the action (the RequestType name) plus the IJSONRequest
    /// fields. Incoming frames are read as JSONBase to learn their action.
    /// </summary>
    public class JSONBase : IJSONRequest
    {
        [JsonProperty(Order = 1, PropertyName = "action", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        [DefaultValue("")]
        public string Action { get; set; }

        [JsonIgnore]
        public RequestType RequestActionType
        {
            get
            {
                if (!string.IsNullOrEmpty(Action))
                {
                    return (RequestType)System.Enum.Parse(typeof(RequestType), Action, true);
                }
                return RequestType.Null;
            }
            set
            {
                Action = value.ToString();
            }
        }

        public string SessionID { get; set; }

        public string PeerType { get; set; }
    }

    /// <summary>
    /// Socket message with a payload of type T, created empty so callers can fill its fields.
    /// </summary>
    public class JSONRequest<T> : JSONBase, IJSONRequest where T : class, new()
    {
        protected JSONRequest(RequestType requestType)
        {
            RequestActionType = requestType;
            Body = new T();
        }

        [JsonProperty(Order = 4, PropertyName = "body", NullValueHandling = NullValueHandling.Ignore)]
        public T Body { get; set; }
    }

    /// <summary>
    /// Socket message with the header only.
    /// </summary>
    public class JSONEmptyRequest : JSONBase, IJSONRequest
    {
        protected JSONEmptyRequest(RequestType requestType)
        {
            RequestActionType = requestType;
        }
    }

    /// <summary>
    /// One web API message: the reply type plus the raw JSON text (the API twin of JSONData).
    /// </summary>
    public class JSONAPIData
    {
        public JSONAPIData()
        {
            Reply = APIRequestType.Null;
            ContentJSON = string.Empty;
        }

        /// <summary>
        /// Only the reply type is read; bad JSON or an unknown reply name throws to the caller.
        /// </summary>
        public JSONAPIData(string rawJSON)
        {
            ContentJSON = rawJSON;
            Reply = JsonConvert.DeserializeObject<JSONAPIBase>(rawJSON).RequestReplyType;
        }

        public JSONAPIData(IJSONAPIRequest request)
        {
            Reply = request.RequestActionType;
            ContentJSON = JSONHelper.ItemToJSON(request);
        }

        public APIRequestType Reply { get; set; }

        public string ContentJSON { get; private set; }
    }
}
