/*
 * These are plain Newtonsoft.Json bodies for the socket messages. Each property's JsonProperty
 * gives its wire name and its place in the written object, and most properties drop a null value
 * from the output, so a message carries only the fields its sender set. ConnectionManager fills
 * these bodies field by field before sending, and it reads server frames into the message classes
 * that wrap them. The attachment types build on each other by inheritance, so a file-data body
 * holds the chat message fields, then the file metadata, then the contents.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace BridaTix.Common.JSON
{
    /// <summary>
    /// A chat room or conference: its header, the recipients and, for history replies, the messages.
    /// </summary>
    public class JSONRoomInfo
    {
        /// <summary>
        /// NullValueHandling.Ignore leaves a null id out of the written JSON entirely, rather than
        /// writing it as null.
        /// </summary>
        [JsonProperty(Order = 1, PropertyName = "id_room", NullValueHandling = NullValueHandling.Ignore)]
        public string Id { get; set; }

        /// <summary>
        /// The topic-changed notification carries this; ConnectionManager reads that notification
        /// into JSONTopicChangedResponse.
        /// </summary>
        [JsonProperty(Order = 2, PropertyName = "room_topic", NullValueHandling = NullValueHandling.Ignore)]
        public string Topic { get; set; }

        [JsonProperty(Order = 3, PropertyName = "room_type", NullValueHandling = NullValueHandling.Ignore)]
        public string RoomType { get; set; }

        /// <summary>
        /// This is kept as the raw string the server sends, and nothing here parses it as a date.
        /// </summary>
        [JsonProperty(Order = 4, PropertyName = "room_date", NullValueHandling = NullValueHandling.Ignore)]
        public string RoomDate { get; set; }

        /// <summary>
        /// Each entry is one participant. A room sent as a header only leaves this null, so the key
        /// is omitted.
        /// </summary>
        [JsonProperty(Order = 5, PropertyName = "recipients", NullValueHandling = NullValueHandling.Ignore)]
        public List<JSONRecipient> Recipients { get; set; }

        /// <summary>
        /// When a room is sent without its message list, this stays null and is not written.
        /// </summary>
        [JsonProperty(Order = 6, PropertyName = "messages", NullValueHandling = NullValueHandling.Ignore)]
        public List<JSONMessage> Messages { get; set; }
    }

    /// <summary>
    /// One contact of the contact list, with its chat and invitation status.
    /// </summary>
    public class JSONContact
    {
        /// <summary>
        /// Unlike every other field of this class, this one has no NullValueHandling setting, so a
        /// null CTI name is written as an explicit null.
        /// </summary>
        [JsonProperty(Order = 1, PropertyName = "cti_name")]
        public string ContactCTI { get; set; }

        [JsonProperty(Order = 2, PropertyName = "id_pbx", NullValueHandling = NullValueHandling.Ignore)]
        public string PbxID { get; set; }

        [JsonProperty(Order = 3, PropertyName = "ext_num", NullValueHandling = NullValueHandling.Ignore)]
        public string ExtensionNumber { get; set; }

        /// <summary>
        /// This is the whole display label; the next two keys carry its first-name and surname
        /// parts separately.
        /// </summary>
        [JsonProperty(Order = 4, PropertyName = "cti_label", NullValueHandling = NullValueHandling.Ignore)]
        public string FullName { get; set; }

        [JsonProperty(Order = 5, PropertyName = "cti_label_name", NullValueHandling = NullValueHandling.Ignore)]
        public string FirstName { get; set; }

        [JsonProperty(Order = 6, PropertyName = "cti_label_surname", NullValueHandling = NullValueHandling.Ignore)]
        public string LastName { get; set; }

        [JsonProperty(Order = 7, PropertyName = "cti_number", NullValueHandling = NullValueHandling.Ignore)]
        public string PhoneNumber { get; set; }

        /// <summary>
        /// This uses the same image_hash key as JSONContactImage, so the two objects can be
        /// compared by hash.
        /// </summary>
        [JsonProperty(Order = 8, PropertyName = "image_hash", NullValueHandling = NullValueHandling.Ignore)]
        public string ImageHash { get; set; }

        /// <summary>
        /// This is a presence code kept as a string, under the same key JSONChatStatus uses.
        /// </summary>
        [JsonProperty(Order = 9, PropertyName = "online_status", NullValueHandling = NullValueHandling.Ignore)]
        public string OnlineStatus { get; set; }

        [JsonProperty(Order = 10, PropertyName = "status", NullValueHandling = NullValueHandling.Ignore)]
        public string Status { get; set; }
    }

    /// <summary>
    /// A contact's image: asked for by CTI, set with its hash and base64 data.
    /// </summary>
    public class JSONContactImage
    {
        /// <summary>
        /// When only this field is set, hash and data stay null and are omitted, so the message
        /// names just the contact.
        /// </summary>
        [JsonProperty(Order = 1, PropertyName = "cti_name", NullValueHandling = NullValueHandling.Ignore)]
        public string ContactCTI { get; set; }

        [JsonProperty(Order = 2, PropertyName = "image_hash", NullValueHandling = NullValueHandling.Ignore)]
        public string ImageHash { get; set; }

        /// <summary>
        /// This is base64 text, so binary image bytes can travel inside a JSON string.
        /// </summary>
        [JsonProperty(Order = 3, PropertyName = "image_data", NullValueHandling = NullValueHandling.Ignore)]
        public string ImageData { get; set; }
    }

    /// <summary>
    /// A user's chat (online) status.
    /// </summary>
    public class JSONChatStatus
    {
        [JsonProperty(Order = 1, PropertyName = "cti_name", NullValueHandling = NullValueHandling.Ignore)]
        public string ContactCTI { get; set; }

        /// <summary>
        /// This is a status code kept as a string rather than an enum.
        /// </summary>
        [JsonProperty(Order = 2, PropertyName = "online_status", NullValueHandling = NullValueHandling.Ignore)]
        public string OnlineStatus { get; set; }
    }

    /// <summary>
    /// A PBX extension the user can pick.
    /// </summary>
    public class JSONExtension : ExtensionNumber
    {
    }

    /// <summary>
    /// Metadata of a chat attachment, sent and received as a chat message.
    /// </summary>
    public class JSONFileMetadata : JSONMessage
    {
        /// <summary>
        /// Orders from 11 onward place these fields after any base-class fields with lower orders.
        /// FileFields in ConnectionManager sets this from FileData.FileName.
        /// </summary>
        [JsonProperty(Order = 11, PropertyName = "file_name", NullValueHandling = NullValueHandling.Ignore)]
        public string FileName { get; set; }

        /// <summary>
        /// Under the wire name file_length this holds the encrypted size, filled from
        /// EncryptedFileSize.ToString(). The plain size goes in real_file_size below.
        /// </summary>
        [JsonProperty(Order = 12, PropertyName = "file_length", NullValueHandling = NullValueHandling.Ignore)]
        public string FileEncryptedSize { get; set; }

        [JsonProperty(Order = 13, PropertyName = "real_file_size", NullValueHandling = NullValueHandling.Ignore)]
        public string FileRealSize { get; set; }

        /// <summary>
        /// FileFields fills this from FileData.HashData.
        /// </summary>
        [JsonProperty(Order = 14, PropertyName = "file_hash", NullValueHandling = NullValueHandling.Ignore)]
        public string FileHash { get; set; }

        /// <summary>
        /// FileFields never sets this, so it stays null and is omitted from what ConnectionManager
        /// sends.
        /// </summary>
        [JsonProperty(Order = 15, PropertyName = "file_status", NullValueHandling = NullValueHandling.Ignore)]
        public string FileStatus { get; set; }
    }

    /// <summary>
    /// Attachment metadata plus the encrypted contents in base64.
    /// </summary>
    public class JSONFileData : JSONFileMetadata
    {
        /// <summary>
        /// Only SendFileDataRequest sets this. The metadata request leaves it null, so that request
        /// sends no contents.
        /// </summary>
        [JsonProperty(Order = 16, PropertyName = "file_data", NullValueHandling = NullValueHandling.Ignore)]
        public string FileData { get; set; }
    }

    /// <summary>
    /// Takes back a parked call.
    /// </summary>
    public class JSONCallUnPark
    {
        /// <summary>
        /// None of the three fields of this class has a NullValueHandling setting, so each key is
        /// written even when its value is null.
        /// </summary>
        [JsonProperty(Order = 1, PropertyName = "mac")]
        public string MacAddress { get; set; }

        /// <summary>
        /// This key is camel case, unlike its neighbours; the exact spelling is the wire field
        /// name.
        /// </summary>
        [JsonProperty(Order = 2, PropertyName = "parkExtension")]
        public string ParkExtension { get; set; }

        [JsonProperty(Order = 3, PropertyName = "parking_account_code")]
        public string ParkingAccountCode { get; set; }
    }

    /// <summary>
    /// Phone status of one line ("0" internal, "1" external) of a monitored contact.
    /// </summary>
    public class JSONVPbxUpdate
    {
        [JsonProperty(Order = 1, PropertyName = "cti_name", NullValueHandling = NullValueHandling.Ignore)]
        public string ContactCTI { get; set; }

        [JsonProperty(Order = 2, PropertyName = "line", NullValueHandling = NullValueHandling.Ignore)]
        public string Line { get; set; }

        /// <summary>
        /// This is a free-form status string; nothing here maps it to an enum.
        /// </summary>
        [JsonProperty(Order = 3, PropertyName = "status", NullValueHandling = NullValueHandling.Ignore)]
        public string Status { get; set; }
    }
}
