using System.Collections.Generic;

namespace BridaTix.Common.JSON
{
    /// <summary>
    /// JSONAllPreferenceValuesResponse json class for the response
    /// </summary>
    public class JSONAllPreferenceValuesResponse : JSONRequest<List<JSONPreferenceValues>>
    {
        /// <summary>
        /// Constructor for the JSONAllPreferenceValuesResponse json class
        /// </summary>
        public JSONAllPreferenceValuesResponse() : base(RequestType.Preferences_list)
        { }
    }
}
