namespace BridaTix.Client.ViewModels
{
    /// <summary>
    /// One mail-to-fax sender, known by its e-mail address (with the number and id the web API keeps it by).
    /// </summary>
    public class FaxSenderViewModel
    {
        public string Email { get; set; }

        public string Number { get; set; }

        public string MailToFaxId { get; set; }
    }
}
