/*
 * Holds paging state for a list view and calls NotifyPropertyChanged on every set, even when the
 * value is unchanged. Negative counts and page numbers are stored as 0, and ResultsPerPage never
 * drops below 10.
 */
namespace BridaTix.Common.ViewModels
{
    public class PagingInfoViewModel : BaseModel
    {
        private int _numberOfResults;
        private int _numberOfPages;
        private int _resultsPerPage = 10;
        private int _pageNumber = 1;

        /// <summary>
        /// This is a single shared instance, so any change made to its properties is seen by every
        /// reader of Default.
        /// </summary>
        public static PagingInfoViewModel Default = new PagingInfoViewModel() { PageNumber = 1, ResultsPerPage = 10, NumberOfPages = 0, NumberOfResults = 0 };

        public PagingInfoViewModel() { }

        public int NumberOfResults
        {
            get { return _numberOfResults; }
            set
            {
                if (value < 0)
                    value = 0;
                _numberOfResults = value;
                NotifyPropertyChanged("NumberOfResults");
            }
        }

        public int NumberOfPages
        {
            get { return _numberOfPages; }
            set
            {
                if (value < 0)
                    value = 0;

                _numberOfPages = value;
                NotifyPropertyChanged("NumberOfPages");
            }
        }

        public int PageNumber
        {
            get { return _pageNumber; }
            set
            {
                // Only negative values are clamped, so 0 is still accepted even though the field
                // starts at 1.
                if (value < 0)
                    value = 0;

                _pageNumber = value;
                NotifyPropertyChanged("PageNumber");
            }
        }

        public int ResultsPerPage
        {
            get { return _resultsPerPage; }
            set
            {
                // Minimum page size: a request for 5 rows is stored as 10.
                if (value < 10)
                    value = 10;

                _resultsPerPage = value;
                NotifyPropertyChanged("ResultsPerPage");
            }
        }
    }
}
