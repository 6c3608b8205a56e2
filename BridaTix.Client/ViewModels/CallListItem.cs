namespace BridaTix.Client.ViewModels
{
    /// <summary>
    /// One row of the call list, known by its id in the local store (the call's CDR id).
    /// </summary>
    public class CallListItem
    {
        public long ID { get; set; }

        public BridaTix.Common.ViewModels.CallHistoryItemViewModel Call { get; set; }
    }
}
