using Newtonsoft.Json;

namespace BridaTix.Common
{
    /// <summary>
    /// This class represents a Extension number object
    /// </summary>
    public class ExtensionNumber : IExtension
    {
        private string _pbxID;
        private string _extNum;

        /// <summary>
        /// Gets or sets the PbxID of the extension number object
        /// </summary>
        [JsonProperty(Order = 1, PropertyName = "id_pbx")]
        public string PbxID { get => _pbxID; set => _pbxID = value; }

        /// <summary>
        /// Gets or sets the ext number of the extension number object
        /// </summary>
        [JsonProperty(Order = 2, PropertyName = "ext_num")]
        public string ExtNum { get => _extNum; set => _extNum = value; }

        /// <summary>
        /// Interface IExtension
        /// </summary>
        [JsonIgnore]
        public string Text => "PBX: " + PbxID + " - Extension: " + ExtNum;
    }
}
