/*
 * Observable list with paging info: it holds one page of items in an MTObservableCollection and a
 * PagingInfoViewModel, both replaceable with change notifications. The default constructor and
 * Reset set page 1 of 1, zero results and 10 per page. The other constructors use the given
 * pagination as it is.
 */
using BridaTix.Common.Types;
using System.Collections.Generic;
using System.Collections;

namespace BridaTix.Common.ViewModels
{
    public class PageListViewModel<T> : BaseModel, IPagedList<T>
    {
        private PagingInfoViewModel _pagination = new PagingInfoViewModel();

        private MTObservableCollection<T> _list = new MTObservableCollection<T>();

        public PageListViewModel()
        {
            ResetPagination();
        }

        /// <summary>
        /// Changes the current PagingInfoViewModel in place instead of creating a new one, so any
        /// holder of that object sees the reset values.
        /// </summary>
        private void ResetPagination()
        {
            _pagination.PageNumber = 1;
            _pagination.NumberOfPages = 1;
            _pagination.NumberOfResults = 0;
            _pagination.ResultsPerPage = 10;

            NotifyPropertyChanged("Pagination");
        }

        public PageListViewModel(IEnumerable<T> list, PagingInfoViewModel pagination)
        {
            // The pagination object is stored as given, without calling ResetPagination.
            _list = new MTObservableCollection<T>(list);
            _pagination = pagination;
        }

        /// <summary>
        /// The non-generic overload casts each element to T, so an element of another type throws
        /// InvalidCastException during construction.
        /// </summary>
        public PageListViewModel(IEnumerable list, PagingInfoViewModel pagination)
        {
            _list = new MTObservableCollection<T>();
            foreach (T item in list) _list.Add(item);
            _pagination = pagination;
        }

        #region IPagedList Members

        public PagingInfoViewModel Pagination
        {
            get
            {
                return _pagination;
            }

            set
            {
                _pagination = value;
                NotifyPropertyChanged("Pagination");
            }
        }

        public MTObservableCollection<T> List
        {
            get
            {
                return _list;
            }

            set
            {
                _list = value;
                NotifyPropertyChanged("List");
            }
        }

        #endregion

        /// <summary>
        /// Clears the existing list in place rather than replacing it, so no List change
        /// notification is raised here.
        /// </summary>
        public void Reset()
        {
            ResetPagination();
            List.Clear();
        }
    }
}
