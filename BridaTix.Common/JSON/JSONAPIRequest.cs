/*
 * Builds the request envelope sent to the API: the constructor stores the request type as the
 * action string inherited from the base envelope and starts with a new, empty body. The
 * latest-version request is such an envelope with a plain object body.
 */
using System;

namespace BridaTix.Common.JSON
{
    using Newtonsoft.Json;
    using System.ComponentModel;


    public class JSONAPIRequest<T> : JSONAPIBase, IJSONAPIRequest where T : class, new()
    {
        private T _body;

        protected JSONAPIRequest(APIRequestType requestType)
        {
            RequestActionType = requestType;
            _body = new T();
        }

        #region JSON PROPERTIES
        [JsonProperty(Order = 4, PropertyName = "body", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        [DefaultValue(null)]
        public T Body
        {
            get
            {
                return _body;
            }
            set
            {
                _body = value;
            }
        }

        [JsonProperty(Order = 6, PropertyName = "returnDesc", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        [DefaultValue("")]
        public string returnDesc { get; set; }

        #endregion

        /// <summary>
        /// A null body is left out of the serialized JSON, since null values are ignored for this
        /// field.
        /// </summary>
        protected void ResetBody()
        {
            _body = null;
        }
    }

    public class JSONAPIGetLatestVersionRequest : JSONAPIRequest<Object>
    {
        public JSONAPIGetLatestVersionRequest()
            : base(APIRequestType.IMGetLatestVersion)
        {
        }
    }

}
