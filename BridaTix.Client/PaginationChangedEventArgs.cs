/*
 * Event data that hands listeners the new paging state of a list.
 */
using BridaTix.Common.ViewModels;

namespace BridaTix.Client
{
    public class PaginationChangedEventArgs
    {
        public PagingInfoViewModel PaginationInfo { get; set; }
    }
}
