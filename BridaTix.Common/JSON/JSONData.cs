/*
 * Socket message types plus JSONData, the frame that carries a message between objects and the
 * wire. A JSONData is built either from an outgoing request, which it serializes, or from received
 * bytes or text, from which it reads only the action. The rest of the text stays raw in
 * ContentJSON, and ToByte turns it into UTF-8 followed by the end marker.
 */
using System;
using Newtonsoft.Json;

namespace BridaTix.Common.JSON
{
    /// <summary>
    /// The body is a list, so a newly built reply starts with an empty list rather than null.
    /// </summary>
    public class JSONLastConferencesListResponse : JSONRequest<System.Collections.Generic.List<JSONRoomInfo>>
    {
        public JSONLastConferencesListResponse()
            : base(RequestType.Msg_conference_latest_list)
        {
        }
    }

    public class JSONContactBlacklistedResponse : JSONRequest<JSONInvitation>
    {
        public JSONContactBlacklistedResponse()
            : base(RequestType.Contact_blacklisted)
        {
        }
    }

    public class JSONStartConferenceRequest : JSONRequest<JSONRoomInfo>
    {
        public JSONStartConferenceRequest()
            : base(RequestType.Msg_conference_add)
        {
        }
    }

    public class JSONGlobalPreferenceGetListRequest : JSONRequest<JSONGlobalPreferenceBase>
    {
        public JSONGlobalPreferenceGetListRequest()
            : base(RequestType.Preferences_global_request)
        {
        }
    }

    public class JSONContactDeleteRequest : JSONRequest<JSONInvitation>
    {
        public JSONContactDeleteRequest()
            : base(RequestType.Contact_delete)
        {
        }
    }


    /// <summary>
    /// Raw socket frame that holds the action and the JSON text as a string until ToByte.
    /// </summary>
    public class JSONData
    {
        private RequestType _action;

        /// <summary>
        /// Chains to the three-argument constructor, giving a Null action and empty content, since
        /// "" + "" is empty.
        /// </summary>
        public JSONData()
            : this(RequestType.Null, String.Empty, String.Empty)
        {
        }

        /// <summary>
        /// Constructors that do not chain start from this empty string, and the IJSONRequest
        /// constructor keeps it when serialization fails.
        /// </summary>
        private string _contentJSON = String.Empty;

        public JSONData(byte[] data)
        {
            // The whole buffer is decoded as UTF-8 and read as one JSON object.
            _contentJSON = System.Text.Encoding.UTF8.GetString(data);
            try
            {
                // Only the header is read. An unknown action name makes Enum.Parse in
                // RequestActionType throw, and that exception propagates from the constructor, as
                // bad JSON does.
                JSONBase js = JsonConvert.DeserializeObject<JSONBase>(_contentJSON);
                _action = js.RequestActionType;
            }
            catch (Exception e)
            {
                throw;
            }
        }

        public JSONData(string rawJSON)
        {
            _contentJSON = rawJSON;
            try
            {
                JSONBase js = JsonConvert.DeserializeObject<JSONBase>(_contentJSON);
                _action = js.RequestActionType;
            }
            catch (Exception e)
            {
                throw;
            }
        }

        /// <summary>
        /// Content is plain concatenation with no separator: sender "a" and message "b" give "ab".
        /// </summary>
        public JSONData(RequestType request, String sender = "", String message = "")
        {
            this._action = request;
            WriteContent(sender, message);
        }

        /// <summary>
        /// Crea un oggetto di tipo JSONData a partire dalla richiesta
        /// </summary>
        /// <param name="request">la richiesta</param>
        public JSONData(IJSONRequest request)
        {
            // The action is taken from the request before serializing, so it is set even if
            // serialization fails.
            _action = request.RequestActionType;
            try
            {
                // A failure here is caught and leaves ContentJSON as the empty string from its
                // initializer.
                _contentJSON = JSONHelper.ItemToJSON(request);
            }
            catch (Exception e)
            {
            }
        }

        public RequestType Action
        {
            get
            {
                return _action;
            }

            set
            {
                _action = value;
            }
        }

        public String ContentJSON
        {
            get
            {
                return _contentJSON;
            }

            set
            {
                _contentJSON = value;
            }
        }

        private void WriteContent(string sender, string message)
        {
            _contentJSON = sender + message;
        }

        public byte[] ToByte()
        {
            System.Collections.Generic.List<byte> res = new System.Collections.Generic.List<byte>();

            // A null content, possible through the setter, still yields a frame holding just the
            // marker.
            if (_contentJSON != null)
            {
                res.AddRange(System.Text.Encoding.UTF8.GetBytes(_contentJSON));
            }
            // The marker -*-!-?- and a newline close every frame, eight bytes in all; each is
            // ASCII, so Convert.ToByte accepts it.
            res.Add(System.Convert.ToByte('-'));
            res.Add(System.Convert.ToByte('*'));
            res.Add(System.Convert.ToByte('-'));
            res.Add(System.Convert.ToByte('!'));
            res.Add(System.Convert.ToByte('-'));
            res.Add(System.Convert.ToByte('?'));
            res.Add(System.Convert.ToByte('-'));
            res.Add(System.Convert.ToByte('\n'));

            return res.ToArray();
        }
    }

    /// <summary>
    /// pref_key is always written, even when null, while from_type and to_type are dropped when
    /// null or empty, because DefaultValue("") with DefaultValueHandling.Ignore skips the empty
    /// string.
    /// </summary>
    public class JSONPreferenceChange
    {
        [JsonProperty(Order = 1, PropertyName = "pref_key")]
        public string PreferenceKey { get; set; }

        [JsonProperty(Order = 2, PropertyName = "from_type", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        [System.ComponentModel.DefaultValue("")]
        public string FromType { get; set; }

        [JsonProperty(Order = 3, PropertyName = "to_type", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        [System.ComponentModel.DefaultValue("")]
        public string ToType { get; set; }
    }

    /// <summary>
    /// Reply to PbxExtSetCf with a JSONAPINumberCf body, the same body as the number-level Cf
    /// reply.
    /// </summary>
    public class JSONAPIPbxSetCfResponse : JSONAPIRequest<JSONAPINumberCf>
    {
        public JSONAPIPbxSetCfResponse()
            : base(APIRequestType.PbxExtSetCf)
        {
        }
    }

    /// <summary>
    /// The insert-sender and delete-sender replies carry a JSONBase body, which holds at most an
    /// action, a SessionID and a PeerType.
    /// </summary>
    public class JSONAPIMailToFaxInsertSenderResponse : JSONAPIRequest<JSONBase>
    {
        public JSONAPIMailToFaxInsertSenderResponse()
            : base(APIRequestType.MailToFaxInsertSender)
        {
        }
    }

    public class JSONAPIMailToFaxDeleteSenderResponse : JSONAPIRequest<JSONBase>
    {
        public JSONAPIMailToFaxDeleteSenderResponse()
            : base(APIRequestType.MailToFaxDeleteSender)
        {
        }
    }

    public class JSONAPIAbGetEntryDataTypesResponse : JSONAPIRequest<JSONAPIAbGetEntryDataTypes>
    {
        public JSONAPIAbGetEntryDataTypesResponse()
            : base(APIRequestType.AbGetEntryDataTypes)
        {
        }
    }

    public class JSONAPINumbersGetListResponse : JSONAPIRequest<JSONAPINumberList>
    {
        public JSONAPINumbersGetListResponse()
            : base(APIRequestType.NumbersGetList)
        {
        }
    }

    public class JSONAPIPbxExtSetCfBusyRequest : JSONAPIRequest<JSONAPIPbxCf>
    {
        public JSONAPIPbxExtSetCfBusyRequest()
            : base(APIRequestType.PbxExtSetCfBusy)
        {
        }
    }

    public class JSONAPIFaxToMailGetFaxesListRequest : JSONAPIRequest<JSONAPIGetFaxesListReq>
    {
        public JSONAPIFaxToMailGetFaxesListRequest()
            : base(APIRequestType.FaxToMailGetFaxesList)
        {
        }
    }

    public class JSONAPICdrDetailsGetListRequest : JSONAPIRequest<JSONAPIGetCdrDetailsListReq>
    {
        public JSONAPICdrDetailsGetListRequest()
            : base(APIRequestType.CdrDetailsGetList)
        {
        }
    }
}
