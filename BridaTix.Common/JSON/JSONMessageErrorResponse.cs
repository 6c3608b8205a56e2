using System.Collections.Generic;

namespace BridaTix.Common.JSON
{
    /// <summary>
    /// Json class for error messages
    /// </summary>
    public class JSONMessageErrorResponse : JSONRequest<JSONRoomInfo>
    {
        /// <summary>
        /// Constructor for JSONMessageErrorResponse class
        /// </summary>
        public JSONMessageErrorResponse() : base(RequestType.Msg_error)
        { }

        // Token key for cti db
        public string clientToken { get; set; }

        /// <summary>
        /// The full name
        /// </summary>
        public string fullName { get; set; }

        // company logo
        public string iconName { get; set; }

        // status to inform db to close or continue
        public int status { get; set; }

        // user preferences
        public Dictionary<string, string> preferences { get; set; }
    }
}
