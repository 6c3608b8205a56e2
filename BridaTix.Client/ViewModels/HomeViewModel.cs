using BridaTix.Common;
using BridaTix.Common.ViewModels;

namespace BridaTix.Client.ViewModels
{
    /// <summary>
    /// State of the home panel: the page shown and the call settings (follow-me, twin, call
    /// waiting).
    /// </summary>
    public class HomeViewModel : BaseModel
    {
        private HomeViewStatus _homeViewStatus;

        public HomeViewStatus HomeViewStatus
        {
            get { return _homeViewStatus; }
            set
            {
                _homeViewStatus = value;
                NotifyPropertyChanged("HomeViewStatus");
            }
        }

        public string FollowMeNum { get; set; }

        public bool TwinIsActive { get; set; }

        public bool CallWaitingIsActive { get; set; }
    }
}
