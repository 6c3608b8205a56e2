/*
 * Json.NET shapes for a chat attachment. The base class carries message and room ids, file name,
 * two sizes and a hash, all strings and each skipped when null. JSONAPIFileData adds the file
 * contents as another string. GetChatAttachmentDownload returns the data form.
 */
using BridaTix.Common.Resources;
using Newtonsoft.Json;

namespace BridaTix.Common.JSON
{
    public class JSONAPIFileMetadata
    {
        [JsonProperty(Order = 1, PropertyName = "id_msg", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string MessageID { get; set; }

        [JsonProperty(Order = 2, PropertyName = "id_room", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string RoomID { get; set; }

        [JsonProperty(Order = 3, PropertyName = "file_name", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string FileName { get; set; }

        /// <summary>
        /// FileSize is written as file_length and RealFileSize as real_file_size, so the two sizes
        /// travel under different names.
        /// </summary>
        [JsonProperty(Order = 4, PropertyName = "file_length", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string FileSize { get; set; }

        [JsonProperty(Order = 5, PropertyName = "real_file_size", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string RealFileSize { get; set; }

        [JsonProperty(Order = 6, PropertyName = "file_hash", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string FileHash { get; set; }
    }

    /// <summary>
    /// Inherits every metadata field and adds file_data.
    /// </summary>
    public class JSONAPIFileData : JSONAPIFileMetadata
    {
        [JsonProperty(Order = 6, PropertyName = "file_data", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string FileData { get; set; }
    }
}
