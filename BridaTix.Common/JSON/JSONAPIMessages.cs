/*
 * Web API message types, each binding one APIRequestType to the payload type it is built with.
 * Requests and replies are separate classes even when they share a type, as with the binary
 * download, whose request carries file metadata and whose reply carries file data.
 */
namespace BridaTix.Common.JSON
{
    public class JSONAPILoginRequest : JSONAPIRequest<JSONAPICredentials>
    {
        /// <summary>
        /// Login sends the credentials payload under AuthRequest.
        /// </summary>
        public JSONAPILoginRequest() : base(APIRequestType.AuthRequest) { }
    }

    public class JSONAPIPbxExtGetCfFollowMeRequest : JSONAPIRequest<JSONAPIPbxExt>
    {
        public JSONAPIPbxExtGetCfFollowMeRequest() : base(APIRequestType.PbxExtGetCfFollowMe) { }
    }

    /// <summary>
    /// Reading the Cf backup needs only the extension, while setting it sends a JSONAPIPbxCf
    /// payload.
    /// </summary>
    public class JSONAPIPbxExtGetCfBackupRequest : JSONAPIRequest<JSONAPIPbxExt>
    {
        public JSONAPIPbxExtGetCfBackupRequest() : base(APIRequestType.PbxExtGetCfBackup) { }
    }

    public class JSONAPIPbxExtSetCfBackupRequest : JSONAPIRequest<JSONAPIPbxCf>
    {
        public JSONAPIPbxExtSetCfBackupRequest() : base(APIRequestType.PbxExtSetCfBackup) { }
    }

    public class JSONAPIPbxExtVoiceMailGetDataResponse : JSONAPIRequest<JSONAPIVoiceMailData>
    {
        public JSONAPIPbxExtVoiceMailGetDataResponse() : base(APIRequestType.PbxExtVoicemailGetData) { }
    }

    public class JSONAPIAttachmentRequest : JSONAPIRequest<JSONAPIFileMetadata>
    {
        public JSONAPIAttachmentRequest() : base(APIRequestType.IMMsgDownloadBinary) { }
    }

    public class JSONAPIAttachmentResponse : JSONAPIRequest<JSONAPIFileData>
    {
        public JSONAPIAttachmentResponse() : base(APIRequestType.IMMsgDownloadBinary) { }
    }

    public class JSONAPIFaxToMailGetFormatsResponse : JSONAPIRequest<JSONAPIFaxFormats>
    {
        public JSONAPIFaxToMailGetFormatsResponse() : base(APIRequestType.FaxToMailGetFormats) { }
    }

    /// <summary>
    /// A JSONAPIBase payload means no fields beyond the common ones; the reply below returns the
    /// numbers as detailed entries.
    /// </summary>
    public class JSONAPIFaxToMailGetNumbersRequest : JSONAPIRequest<JSONAPIBase>
    {
        public JSONAPIFaxToMailGetNumbersRequest() : base(APIRequestType.FaxToMailGetNumbers) { }
    }

    public class JSONAPIFaxToMailGetNumbersResponse : JSONAPIRequest<JSONAPIFaxGetNumberList>
    {
        public JSONAPIFaxToMailGetNumbersResponse() : base(APIRequestType.FaxToMailGetNumbers) { }
    }

    /// <summary>
    /// Same bare payload, under the separate FaxToMailGetNumbersList type.
    /// </summary>
    public class JSONAPIFaxToMailGetNumbersListRequest : JSONAPIRequest<JSONAPIBase>
    {
        public JSONAPIFaxToMailGetNumbersListRequest() : base(APIRequestType.FaxToMailGetNumbersList) { }
    }

    public class JSONAPIMailToFaxDeleteSenderRequest : JSONAPIRequest<JSONAPIMailToFax>
    {
        public JSONAPIMailToFaxDeleteSenderRequest() : base(APIRequestType.MailToFaxDeleteSender) { }
    }

    /// <summary>
    /// The get request and the set reply share JSONAPINumberCf, so one class holds a number's Cf
    /// settings in both directions.
    /// </summary>
    public class JSONAPINumberGetCfRequest : JSONAPIRequest<JSONAPINumberCf>
    {
        public JSONAPINumberGetCfRequest() : base(APIRequestType.NumberGetCf) { }
    }

    public class JSONAPINumberSetCfResponse : JSONAPIRequest<JSONAPINumberCf>
    {
        public JSONAPINumberSetCfResponse() : base(APIRequestType.NumberSetCf) { }
    }

    /// <summary>
    /// Its reply body is the same JSONAPINumberList that NumbersGetList returns.
    /// </summary>
    public class JSONAPIGetListForCfResponse : JSONAPIRequest<JSONAPINumberList>
    {
        public JSONAPIGetListForCfResponse() : base(APIRequestType.NumbersGetListForCf) { }
    }
}
