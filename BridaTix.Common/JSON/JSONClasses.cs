/*
 * Defines the JSON shapes exchanged with the API: a shared envelope of action, session, reply and
 * status fields, plus small payloads for an OS version and for latest-version data. The envelope's
 * enum-typed views parse and write its action and reply strings, so callers work with
 * APIRequestType while the wire carries member names. The Order values set the field sequence in
 * the serialized text. Default-value handling drops fields that equal their default, such as empty
 * strings or a zero code.
 */
namespace BridaTix.Common.JSON
{
    using System.ComponentModel;

    using Newtonsoft.Json;

    public class JSONAPISystemVersion
    {
        [JsonProperty(Order = 1, PropertyName = "os")]

        public string OSVersion { get; set; }
    }

    public class JSONAPIBase
    {
        #region JSON PROPERTIES

        [JsonProperty(Order = 1, PropertyName = "action", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        [DefaultValue("")]
        public string Action { get; set; }

        [JsonIgnore]
        public APIRequestType RequestActionType
        {
            get
            {
                // A null action reads as Null; any other string must name a member exactly, or
                // Enum.Parse throws, and an empty string throws as well.
                if (Action != null)
                {
                    return (APIRequestType)System.Enum.Parse(typeof(APIRequestType), Action);
                }
                return APIRequestType.Null;
            }
            set
            {
                // Stores the member name, so even Null is written as the text "Null" rather than
                // leaving the field out.
                Action = value.ToString();
            }
        }

        [JsonIgnore]
        public APIRequestType RequestReplyType
        {
            get
            {
                if (Reply != null)
                {
                    return (APIRequestType)System.Enum.Parse(typeof(APIRequestType), Reply);
                }
                return APIRequestType.Null;
            }
            set
            {
                Reply = value.ToString();
            }
        }

        [JsonProperty(Order = 2, PropertyName = "sessionId", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        [DefaultValue("")]
        public string SessionID { get; set; }

        [JsonProperty(Order = 3, PropertyName = "sessionType", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        [DefaultValue("")]
        public string SessionType { get; set; }

        [JsonProperty(Order = 4, PropertyName = "peerType", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        [DefaultValue("")]
        public string PeerType { get; set; }

        /// <summary>
        /// Reply has no default-value handling, so an empty reply is still written; only null is
        /// dropped.
        /// </summary>
        [JsonProperty(Order = 5, PropertyName = "reply", NullValueHandling = NullValueHandling.Ignore)]
        [DefaultValue("")]
        public string Reply { get; set; }

        /// <summary>
        /// With default-value handling on an int, a return code of 0 is omitted from the JSON.
        /// </summary>
        [JsonProperty(Order = 6, PropertyName = "returnCode", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public int ReturnCode { get; set; }

        [JsonProperty(Order = 7, PropertyName = "ReturnDesc", NullValueHandling = NullValueHandling.Ignore)]
        [DefaultValue("")]
        public string ReturnDesc { get; set; }

        [JsonProperty(Order = 8, PropertyName = "os", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        [DefaultValue("")]
        public string OSVersion { get; set; }

        #endregion
    }
    public class JSONAPILatestVersion
    {
        [JsonProperty(Order = 1, PropertyName = "Version")]
        public string Version { get; set; }

        [JsonProperty(Order = 2, PropertyName = "DownloadLink")]
        public string DownloadLink { get; set; }
    }

   
}
