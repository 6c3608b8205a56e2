namespace BridaTix.Common.JSON
{
    /// <summary>
    /// Contains the instances for FaxToMail details
    /// </summary>
    public class JSONAPIFaxToMailGetNumberDataResponse : JSONAPIRequest<JSONAPIFaxNumberDetail>
    {
        /// <summary>
        /// JSONAPIFaxToMailGetNumberDataResponse constructor
        /// </summary>
        public JSONAPIFaxToMailGetNumberDataResponse() :
            base(APIRequestType.FaxToMailGetNumberData)
        {
        }
    }
}
