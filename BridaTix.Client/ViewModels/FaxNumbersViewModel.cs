namespace BridaTix.Client.ViewModels
{
    /// <summary>
    /// One fax number the user can receive faxes on.
    /// </summary>
    public class FaxNumbersViewModel
    {
        public string Number { get; set; }
    }
}
