/*
 * Carries string-valued search, paging and ordering fields keyed by IdCliente and AbId. The
 * constructor sets every property to an empty string, so a new instance has no null properties.
 * ResultsPerPage and StartFromPage are strings too, so they are not parsed or range-checked here.
 */
namespace BridaTix.Common
{
    public class AbRequestFields
    {
        public AbRequestFields()
        {
            IdCliente = "";
            AbId = "";
            NumberToSearch = "";
            ShortNumberToSearch = "";
            EntryDataToSearch = "";
            ResultsPerPage = "";
            StartFromPage = "";
            OrderBy = "";
        }
        public string IdCliente { get; set; }
        public string AbId { get; set; }
        public string NumberToSearch { get; set; }
        public string ShortNumberToSearch { get; set; }
        public string EntryDataToSearch { get; set; }
        public string ResultsPerPage { get; set; }
        public string StartFromPage { get; set; }
        public string OrderBy { get; set; }
    }
}
