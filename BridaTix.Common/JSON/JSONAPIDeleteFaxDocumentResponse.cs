namespace BridaTix.Common.JSON
{
    /// <summary>
    /// JSONAPIDeleteFaxDocumentResponse class
    /// </summary>
    public class JSONAPIDeleteFaxDocumentResponse : JSONAPIRequest<JSONAPIBase>
    {
        /// <summary>
        /// JSONAPIDeleteFaxDocumentResponse constructor
        /// </summary>
        public JSONAPIDeleteFaxDocumentResponse() :
            base(APIRequestType.FaxToMailDeleteFaxDocument)
        {
        }
    }
}
