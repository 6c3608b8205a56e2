/*
 * Describes both sides of a call in one JSON object: owner fields (cti_*_owner), contact fields
 * (cti_*_contact), an image hash and a status. Only cti_name_owner has no null or default
 * handling. Every other key is dropped when null, and all but cti_name_contact are also dropped
 * when they equal their DefaultValue. That default is empty for labels, names, number, image hash
 * and online states, and "0" for status. Order fixes the key sequence from 1 to 13.
 */
using System.ComponentModel;
using Newtonsoft.Json;

namespace BridaTix.Common.JSON
{
    /// <summary>
    /// Questo JSON Ã¨ rappresentativo di un reply contentente informazioni
    /// importanti per una chiamata.
    /// In una chiamata infatti ci sono due interlocutori:
    /// nel JSON come owner viene definito chi riceve la rispression (cioÃ¨ chi corrisponde a GetExtension)
    /// e nel JSON come contact chi ha inviato la rispression (cioÃ¨ chi corrisponde a GetContact)
    /// </summary>
    public class JSONInvitation
    {
        #region Properties

        /// <summary>
        /// Has no per-property null or default handling, so a null or empty owner name is still
        /// serialized unless the serializer's own settings drop nulls.
        /// </summary>
        [JsonProperty(Order = 1, PropertyName = "cti_name_owner")]
        public string OwnerCTI { get; set; }

        /// <summary>
        /// OwnerLabel = "" is left out exactly as null is, because "" equals its DefaultValue; the
        /// same holds for the other label, name and status strings.
        /// </summary>
        [JsonProperty(Order = 2, PropertyName = "cti_label_owner", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        [DefaultValue("")]
        public string OwnerLabel { get; set; }

        [JsonProperty(Order = 3, PropertyName = "cti_label_name_owner", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        [DefaultValue("")]
        public string OwnerFirstName { get; set; }

        [JsonProperty(Order = 4, PropertyName = "cti_label_surname_owner", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        [DefaultValue("")]
        public string OwnerLastName { get; set; }

        [JsonProperty(Order = 5, PropertyName = "cti_online_status_owner", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        [DefaultValue("")]
        public string OwnerOnlineStatus { get; set; }

        [JsonProperty(Order = 6, PropertyName = "cti_number_owner", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        [DefaultValue("")]
        public string OwnerNumber { get; set; }

        /// <summary>
        /// Unlike the owner name, this key is dropped when null. With no DefaultValue, null is the
        /// only value ignored, so an empty string is still written.
        /// </summary>
        [JsonProperty(Order = 7, PropertyName = "cti_name_contact", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string ContactCTI { get; set; }

        [JsonProperty(Order = 8, PropertyName = "cti_label_contact", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        [DefaultValue("")]
        public string ContactLabel { get; set; }

        [JsonProperty(Order = 9, PropertyName = "cti_label_name_contact", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        [DefaultValue("")]
        public string ContactFirstName { get; set; }

        [JsonProperty(Order = 10, PropertyName = "cti_label_surname_contact", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        [DefaultValue("")]
        public string ContactLastName { get; set; }

        /// <summary>
        /// The image hash is a single field, not split into owner and contact versions, and it sits
        /// between the contact name and the contact online status in key order.
        /// </summary>
        [JsonProperty(Order = 11, PropertyName = "image_hash", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        [DefaultValue("")]
        public string ImageHash { get; set; }

        [JsonProperty(Order = 12, PropertyName = "cti_online_status_contact", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        [DefaultValue("")]
        public string ContactOnlineStatus { get; set; }

        /// <summary>
        /// Status travels as a string. "0" matches the DefaultValue and is omitted, and when such
        /// JSON is read back InvitationStatus stays null rather than becoming "0".
        /// </summary>
        [JsonProperty(Order = 13, PropertyName = "status", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        [DefaultValue("0")]
        public string InvitationStatus { get; set; }

        #endregion //Properties
    }
}
