namespace BridaTix.Client.ViewModels
{
    /// <summary>
    /// One row of the call list, known by its id in the local store.
    /// </summary>
    public class CallListItem
    {
        public long ID { get; set; }
    }
}
