/*
 * Lists the request kinds for the web API, grouped roughly by area: authentication, numbers, PBX
 * extension forwarding and data, voicemail, fax to mail and mail to fax, Ab entries, Cdr details
 * and IM items. An explicit member keeps its number wherever it sits in the list.
 */
namespace BridaTix.Common
{
    /// <summary>
    /// Numbers are explicit and contiguous from 0 to 43. CdrDetailsGetListFromId is 3, while
    /// CdrDetailsGetList is 42.
    /// </summary>
    public enum APIRequestType
    {
        /// <summary>
        /// Because AuthRequest is 0, an unset APIRequestType field holds AuthRequest, not Null.
        /// </summary>
        AuthRequest = 0,

        AuthLogout = 1,

        NumbersGetList = 2,

        CdrDetailsGetListFromId = 3,
        
        NumbersGetListForCf = 4,

        NumberGetCf = 5,

        NumberSetCf = 6,

        PbxExtGetList = 7,

        PbxExtGetCf = 8,

        PbxExtGetCfFollowMe = 9,

        PbxExtGetCfUnconditional = 10,

        PbxExtGetCfBusy = 11,

        PbxExtGetCfNoAnswer = 12,

        PbxExtGetCfBackup = 13,

        /// <summary>
        /// The general setter is 14 and the per-kind setters are 15 to 19, in the same order as the
        /// general getter 8 and the getters 9 to 13.
        /// </summary>
        PbxExtSetCf = 14,

        PbxExtSetCfFollowMe = 15,

        PbxExtSetCfUnconditional = 16,

        PbxExtSetCfBusy = 17,

        PbxExtSetCfNoAnswer = 18,

        PbxExtSetCfBackup = 19,

        PbxExtensionsGetData = 20,

        PbxExtGetData = 21,

        PbxExtSetData = 22,

        PbxExtVoicemailGetList = 23,

        PbxExtVoicemailGetData = 24,

        PbxExtVoicemailSetData = 25,

        FaxToMailGetFormats = 26,

        FaxToMailGetNumbers = 27,

        FaxToMailGetNumbersList = 28,

        FaxToMailGetNumberData = 29,

        FaxToMailSetNumberData = 30,

        FaxToMailDeleteNumber = 31,

        FaxToMailGetFaxesList = 32,

        FaxToMailGetFaxDocument = 33,

        FaxToMailDeleteFaxDocument = 34,

        MailToFaxGetSendersList = 35,

        MailToFaxInsertSender = 36,

        MailToFaxSetSenderData = 37,

        MailToFaxDeleteSender = 38,

        AbGetEntryDataTypes = 39,

        AbGetList = 40,

        AbGetEntryList = 41,

        CdrDetailsGetList = 42,
        IMMsgDownloadBinary=43,
        /// <summary>
        /// Null has no explicit value and takes 44, so any member added before it shifts Null.
        /// </summary>
        Null,
        /// <summary>
        /// This member takes 45 implicitly because it follows Null, so inserting a member before
        /// Null shifts it as well.
        /// </summary>
        IMGetLatestVersion
    }
}
