using BridaTix.Common;
using BridaTix.Common.JSON;

namespace BridaTix.Core
{
    /// <summary>
    /// Hands the socket session's call updates and the web API's answers on to the call, history, address
    /// book, fax and number jobs.
    /// </summary>
    public partial class CoreManager
    {
        private void AttachJobs()
        {
            _connectionManager.ReceivedMessage += OnJobsMessageReceived;
            _apiManager.ReceivedMessage += OnJobsApiMessageReceived;
        }

        private void OnJobsMessageReceived(MessageReceivedEventArgs e)
        {
            switch (e.Command)
            {
                case RequestType.Vpbx_call_answered:
                case RequestType.Vpbx_call_hangedup:
                case RequestType.Vpbx_call_holded:
                case RequestType.Vpbx_call_unholded:
                case RequestType.Vpbx_call_transfered:
                case RequestType.Vpbx_call_parked:
                case RequestType.Vpbx_call_unparked:
                case RequestType.Vpbx_call_reminder:
                    UpdateCall(e.Command, ((JSONRequest<JSONCall>)e.Content).Body);
                    break;
            }
        }

        private void OnJobsApiMessageReceived(APIMessageReceivedEventArgs e)
        {
            switch (e.Command)
            {
                case APIRequestType.CdrDetailsGetList:
                    OnCallListReceived((JSONAPIGetCdrDetailsListResponse)e.Content);
                    break;
                case APIRequestType.AbGetList:
                    OnAddressBooksReceived((JSONAPIAbGetListResponse)e.Content);
                    break;
                case APIRequestType.AbGetEntryList:
                    OnAddressBookEntriesReceived((JSONAPIAbGetListEntryResponse)e.Content);
                    break;
                case APIRequestType.FaxToMailGetFaxesList:
                    OnFaxesListReceived((JSONAPIFaxToMailGetFaxesListResponse)e.Content);
                    break;
                case APIRequestType.FaxToMailGetFaxDocument:
                    OnFaxDocumentReceived((JSONAPIGetFaxDocumentResponse)e.Content, e.AdditionalOptions);
                    break;
                case APIRequestType.MailToFaxGetSendersList:
                    OnFaxSendersReceived((JSONAPIMailToFaxGetSendersListResponse)e.Content);
                    break;
                case APIRequestType.FaxToMailGetNumbers:
                    OnFaxNumbersReceived((JSONAPIFaxToMailGetNumbersResponse)e.Content);
                    break;
                case APIRequestType.NumbersGetList:
                    OnManagedNumbersReceived((JSONAPINumbersGetListResponse)e.Content);
                    break;
            }
        }
    }
}
