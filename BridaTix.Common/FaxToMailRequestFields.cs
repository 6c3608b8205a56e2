/*
 * Carries the filter and paging values for a fax list query: client, number, date range, sender
 * prefix, page size and start page. All are strings initialised to empty, so no property is null
 * on a new instance. Dates and page numbers are not parsed here.
 */
namespace BridaTix.Common
{
    public class FaxToMailRequestFields
    {
        public FaxToMailRequestFields()
        {
            IdCliente = "";
            Number = "";
            DateFrom = "";
            DateTo = "";
            SenderPrefix = "";
            ResultsPerPage = "";
            StartFromPage = "";
        }
        public string IdCliente { get; set; }
        public string Number { get; set; }
        public string DateFrom { get; set; }
        public string DateTo { get; set; }
        public string SenderPrefix { get; set; }
        public string ResultsPerPage { get; set; }
        public string StartFromPage { get; set; }
    }
}
