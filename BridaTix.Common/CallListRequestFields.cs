/*
 * Carries the filters and paging values for a call list query, every one held as a string. The
 * constructor sets each of the eight properties to an empty string, so none of them starts as
 * null.
 */
namespace BridaTix.Common
{
    public class CallListRequestFields
    {
        public CallListRequestFields()
        {
            IdCliente = "";
            Number = "";
            DateFrom = "";
            DateTo = "";
            ResultsPerPage = "";
            StartFromPage = "";
            CallType = "";
            LastCdrID = "";
        }

        public string IdCliente { get; set; }
        public string Number { get; set; }
        public string DateFrom { get; set; }
        public string DateTo { get; set; }
        public string ResultsPerPage { get; set; }
        public string StartFromPage { get; set; }
        public string CallType { get; set; }
        public string LastCdrID { get; set; }
    }
}
