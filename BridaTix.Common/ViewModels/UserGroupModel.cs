using BridaTix.Common.Types;

namespace BridaTix.Common.ViewModels
{
    public class UserGroupModel : TreeItemViewModel
    {
        /// <summary>
        /// The constructor replaces this instance, so the group's users live in the one it creates.
        /// </summary>
        private MTObservableCollection<UserViewModel> _users = new MTObservableCollection<UserViewModel>();

        /// <summary>
        /// Init a new <see cref="UserGroupModel"/>
        /// </summary>
        public UserGroupModel(string fullName)
            : base(true)
        {
            FullName = fullName;
            _users = new MTObservableCollection<UserViewModel>();
        }

        #region Properties

        /// <summary>
        /// Gets the collection of <see cref="UserViewModel"/> who belong to this <see cref="UserGroupModel"/>.
        /// </summary>
        public MTObservableCollection<UserViewModel> Users
        {
            // Get-only: callers change the members, not the collection, whose reference is set
            // only at construction.
            get { return _users; }
        } 

        #endregion //Properties

    }
}
