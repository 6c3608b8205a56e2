/*
 * Holds a fax-to-mail link between a client, a fax number and an email address, with the format
 * given both as FormatId and FormatLabel. The constructor starts the strings empty and FormatId at
 * 0.
 */
namespace BridaTix.Common
{
    public class FaxToMailFields
    {
        public FaxToMailFields()
        {
            IdCliente = "";
            Number = "";
            Email = "";
            FormatId = 0;
            FormatLabel = "";
        }
        public string IdCliente { get; set; }
        public string Number { get; set; }
        public string Email { get; set; }
        public int FormatId { get; set; }
        public string FormatLabel { get; set; }
    }
}
