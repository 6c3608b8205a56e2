namespace BridaTix.Common.JSON
{
    /// <summary>
    /// JSONAPI to get the mail to fax
    /// </summary>
    public class JSONAPIMailToFaxGetSendersListRequest : JSONAPIRequest<JSONAPIBase>
    {
        /// <summary>
        /// JSONAPIMailToFaxGetSendersListRequest constructor
        /// </summary>
        public JSONAPIMailToFaxGetSendersListRequest() :
            base(APIRequestType.MailToFaxGetSendersList)
        {
        }
    }
}
