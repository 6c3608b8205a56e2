namespace BridaTix.Client.ViewModels
{
    /// <summary>
    /// One mail-to-fax sender, known by its e-mail address.
    /// </summary>
    public class FaxSenderViewModel
    {
        public string Email { get; set; }
    }
}
