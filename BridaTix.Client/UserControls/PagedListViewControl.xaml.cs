/*
 * A list control that shows one page of items with paging controls. Setting DataSource fills the
 * inner list with that page and takes over its paging info, then BindPagination copies the page
 * size, page number, total pages and button states into the controls. The buttons, the page-size
 * combo and the page-number box change the shared _pagination object and raise PaginationChanged,
 * so a listener can load the requested page. The _isBinding flag stops changes caused by
 * BindPagination's own writes from being treated as user input.
 */
using BridaTix.Common.Enums;
using System.Windows;
using BridaTix.Common.ViewModels;
using System.Windows.Controls;
using System;

namespace BridaTix.Client.UserControls
{
    /// <summary>
    /// Interaction logic for PagedListViewControl.xaml
    /// </summary>
    public partial class PagedListViewControl : UserControl
    {
        /// <summary>
        /// Raised with the current paging info after a user change, and skipped while
        /// BindPagination is running.
        /// </summary>
        public event PaginationChangedHandler PaginationChanged;

        #region "DataSource"

        /// <summary>
        /// A new value set on this property, for example through a binding, goes through
        /// ItemSourceChangedCallback into the DataSource CLR setter, which does the work.
        /// </summary>
        public static readonly DependencyProperty DataSourceProperty =
            DependencyProperty.Register("DataSource", typeof(PageListViewModel<Object>), typeof(PagedListViewControl),
                                        new FrameworkPropertyMetadata(ItemSourceChangedCallback));

        private PagingInfoViewModel _pagination = new PagingInfoViewModel();


        public PagedListViewControl()
        {
            InitializeComponent();
        }

        public PageListViewModel<Object> DataSource
        {
            get
            {
                // Builds a new wrapper from the current items source and paging info on each read;
                // it does not return the stored dependency property value.
                return new PageListViewModel<object>(LstItems.ItemsSource, this._pagination);
            }
            set
            {
                // A null source only clears the items; the old pagination and the paging controls
                // stay as they were.
                if (value == null)
                {
                    LstItems.ItemsSource = null;
                    return;
                }
                LstItems.ItemsSource = value.List;
                this._pagination = value.Pagination;
                // Selects the first item of the new page, then shows the new paging info in the
                // controls.
                LstItems.SelectedIndex = 0;
                this.BindPagination();
            }
        }

        public ItemCollection Items
        {
            get
            {
                return this.LstItems.Items;
            }
        }

        public Object SelectedItem
        {
            get
            {
                return this.LstItems.SelectedItem;
            }
        }

        public PagingInfoViewModel Pagination
        {
            get
            {
                return this._pagination;
            }
            set
            {
                this._pagination = value;
            }
        }

        #endregion

        /// <summary>
        /// True while BindPagination writes to the controls, so TxtPageNumber_TextChanged and
        /// UnpdatePagination ignore the change events those writes raise.
        /// </summary>
        private bool _isBinding;

        #region "Bind Pagination"

        private void BindPagination()
        {
            if (_isBinding) return;
            _isBinding = true;
            CmbPageSize.SelectedValue = _pagination.ResultsPerPage.ToString();
            TxtPageNumber.Text = _pagination.PageNumber.ToString();
            TxbTotalPages.Text = _pagination.NumberOfPages.ToString();

            // Next and Last are enabled only below the last page, First and Previous only above
            // page 1; page 3 of 5 enables all four, page 1 of 1 enables none.
            BtnLast.IsEnabled = (_pagination.PageNumber < _pagination.NumberOfPages);
            BtnNext.IsEnabled = (_pagination.PageNumber < _pagination.NumberOfPages);
            BtnFirst.IsEnabled = (_pagination.PageNumber > 1);
            BtnPrevious.IsEnabled = (_pagination.PageNumber > 1);
            _isBinding = false;
        }

        private void UnpdatePagination()
        {
            if (PaginationChanged != null && !_isBinding)
            {
                PaginationChangedEventArgs args = new PaginationChangedEventArgs();
                args.PaginationInfo = _pagination;
                PaginationChanged(this, args);
            }
        }

        #endregion

        #region "Event Handlers"

        private void CmbPageSize_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Also runs when BindPagination selects a size; it then reassigns the same size, and
            // UnpdatePagination sends nothing because _isBinding is set.
            _pagination.ResultsPerPage = Convert.ToInt32(CmbPageSize.SelectedValue);
            UnpdatePagination();
            // Marks the routed selection change as handled, so it does not bubble to parent
            // elements.
            e.Handled = true;
        }

        private void BtnFirst_Click(object sender, RoutedEventArgs e)
        {
            // Each navigation handler refreshes the controls before it notifies, so the buttons
            // already match the new page when the listener runs.
            _pagination.PageNumber = 1;
            BindPagination();
            UnpdatePagination();
        }
        private void BtnPrevious_Click(object sender, RoutedEventArgs e)
        {
            // Keeps the page at 1 or above; the rebind and the notification still run when already
            // on page 1.
            if (_pagination.PageNumber > 1)
            {
                _pagination.PageNumber--;
            }
            BindPagination();
            UnpdatePagination();
        }

        private void BtnNext_Click(object sender, RoutedEventArgs e)
        {
            // Keeps the page within NumberOfPages; on the last page the click only rebinds and
            // notifies again.
            if (_pagination.PageNumber < _pagination.NumberOfPages)
            {
                _pagination.PageNumber++;
            }
            BindPagination();
            UnpdatePagination();
        }
        private void BtnLast_Click(object sender, RoutedEventArgs e)
        {
            _pagination.PageNumber = _pagination.NumberOfPages;
            BindPagination();
            UnpdatePagination();
        }

        private void TxtPageNumber_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Skips text written by BindPagination; text that is not a number is also ignored, and
            // the page stays unchanged until a number is typed.
            if (_isBinding) return;

            int typedPageNumber;
            if (!int.TryParse(TxtPageNumber.Text, out typedPageNumber)) return;

            // Clamps the typed value to the range 1 to NumberOfPages. For example, typing 9 with 5
            // pages rewrites the box to "5"; BindPagination writes the text, so this handler is
            // not raised again.
            if (typedPageNumber > _pagination.NumberOfPages)
            {
                typedPageNumber = _pagination.NumberOfPages;
            }
            if (typedPageNumber < 1)
            {
                typedPageNumber = 1;
            }
            _pagination.PageNumber = typedPageNumber;
            BindPagination();
            UnpdatePagination();
        }

        #endregion

        #region "Events Callback"
        /// <summary>
        /// Change callback of the DataSource dependency property: passes the new value, which may
        /// be null, to the DataSource setter of the control that owns it.
        /// </summary>
        private static void ItemSourceChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            PagedListViewControl pagedDatagrid = d as PagedListViewControl;
            if (pagedDatagrid != null)
            {
                PageListViewModel<Object> pageListViewModel = (PageListViewModel<Object>)e.NewValue;
                pagedDatagrid.DataSource = pageListViewModel;
            }
        }

        #endregion
    }
}
