/*
 * Pairs paging info with an MTObservableCollection of items.
 */
using BridaTix.Common.Types;

namespace BridaTix.Common.ViewModels
{
    public interface IPagedList<T>
    {
        PagingInfoViewModel Pagination { get; }
        MTObservableCollection<T> List { get; }
    }
}
