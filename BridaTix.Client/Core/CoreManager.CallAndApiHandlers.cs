using System;
using BridaTix.Client;
using BridaTix.Common;
using BridaTix.Common.JSON;
using BridaTix.Common.ViewModels;

namespace BridaTix.Core
{
    /// <summary>
    /// Hands the PBX's call updates and the web API's answers on to the call, history, address book, fax
    /// and number parts, and loads the data loader's web-API sections.
    /// </summary>
    public partial class CoreManager
    {
        partial void RegisterCallHandlers()
        {
            foreach (RequestType type in new[] { RequestType.Vpbx_call_ringing, RequestType.Vpbx_call_answered, RequestType.Vpbx_call_hangedup, RequestType.Vpbx_call_holded, RequestType.Vpbx_call_unholded,
                RequestType.Vpbx_call_transfered, RequestType.Vpbx_call_parked, RequestType.Vpbx_call_unparked, RequestType.Vpbx_call_reminder })
                On(type, m => UpdateCall(type, ((JSONRequest<JSONCall>)m).Body));
        }

        partial void RegisterApiHandlers()
        {
            OnApi(APIRequestType.CdrDetailsGetList, e => OnCallListReceived((JSONAPIGetCdrDetailsListResponse)e.Content));
            OnApi(APIRequestType.AbGetList, e => OnAddressBooksReceived((JSONAPIAbGetListResponse)e.Content));
            OnApi(APIRequestType.AbGetEntryList, e => OnAddressBookEntriesReceived((JSONAPIAbGetListEntryResponse)e.Content));
            OnApi(APIRequestType.FaxToMailGetFaxesList, e => OnFaxesListReceived((JSONAPIFaxToMailGetFaxesListResponse)e.Content));
            OnApi(APIRequestType.FaxToMailGetFaxDocument, e => OnFaxDocumentReceived((JSONAPIGetFaxDocumentResponse)e.Content, e.AdditionalOptions));
            OnApi(APIRequestType.MailToFaxGetSendersList, e => OnFaxSendersReceived((JSONAPIMailToFaxGetSendersListResponse)e.Content));
            OnApi(APIRequestType.FaxToMailGetNumbers, e => OnFaxNumbersReceived((JSONAPIFaxToMailGetNumbersResponse)e.Content));
            OnApi(APIRequestType.NumbersGetList, e => OnManagedNumbersReceived((JSONAPINumbersGetListResponse)e.Content));
        }

        /// <summary>
        /// The web API answers within each call, so the section is complete when the calls return (or
        /// fail: the load goes on without the section's data).
        /// </summary>
        partial void LoadApiSection(string section, ref bool handled)
        {
            Action load;
            switch (section)
            {
                case DataLoader.FAXES_KEY:
                    load = () => { RequestFaxNumbers(); LoadFaxSenders(); GetFaxes(new PagingInfoViewModel()); };
                    break;
                case DataLoader.ADDRESSBOOKS_KEY:
                    load = LoadAddressBooks;
                    break;
                case DataLoader.MANAGED_NUMBER_KEY:
                    load = RequestManagedNumbers;
                    break;
                case DataLoader.FOLLOW_ME_KEY:
                    load = () => { GetFollowMe(); GetExtensionData(); };
                    break;
                default:
                    return;
            }
            handled = true;
            try
            {
                load();
            }
            finally
            {
                SectionLoaded(section);
            }
        }
    }
}
