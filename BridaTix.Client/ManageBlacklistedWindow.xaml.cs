/*
 * Lets the user move contacts between an available list and a blacklisted list, then sends the
 * matching requests. On load, contacts are split by invitation status, users from Core.BlackListed
 * join the blacklisted side, and the starting IDs of each side are recorded. Selection handlers
 * collect pending users, and the move buttons shift them between the two observable lists.
 * Confirming compares the final lists with the recorded IDs, so only users who changed side get a
 * request.
 */
namespace BridaTix.Client
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using BridaTix.Common.ViewModels;
    using BridaTix.Common.Enums;
    using BridaTix.Common.Types;

    public partial class ManageBlacklistedWindow : BridaTixWindow
    {
        /// <summary>
        /// Users selected in the available and blacklisted lists that wait for the matching move
        /// button; the SelectionChanged handlers keep them in step with each list's selection.
        /// </summary>
        private List<UserViewModel> _toBeAdded = new List<UserViewModel>();
        private List<UserViewModel> _toBeRemoved = new List<UserViewModel>();
        private MTObservableCollection<UserViewModel> _blacklisted = new MTObservableCollection<UserViewModel>();
        private MTObservableCollection<UserViewModel> _available = new MTObservableCollection<UserViewModel>();
        /// <summary>
        /// CTI user IDs of each side as loaded. UpdateBlackListed compares the final lists with
        /// these, so they must stay unchanged after Window_Loaded.
        /// </summary>
        private List<string> _originalBlackListed = new List<string>();
        private List<string> _originalOthers = new List<string>();
        /// <summary>
        /// Set while a move button shifts users, so selection events caused by the list changes
        /// don't edit the pending lists while they are being iterated.
        /// </summary>
        private bool _isSychronizing;
        public ManageBlacklistedWindow()
        {
            this.InitializeComponent();
        }
        public void Bind()
        {
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            foreach (UserViewModel user in Core.Contacts.OrderBy(c => c.FirstName).ThenBy(c => c.LastName))
            {
                // Users with no CTI ID, and the connected user, go into neither list.
                if (!string.IsNullOrEmpty(user.CTIUserID) && user.CTIUserID != Core.ConnectedUser.CTIUserID)
                {
                    if (user.InvitationStatus == BridaTix.Common.Enums.InvitationStatus.BlackListed || 
                        user.InvitationStatus == InvitationStatus.SelfBlackListed)
                    {
                        // Only the first user in name order for each CTIUserID is added, so each
                        // contact ID is recorded once as a starting member.
                        if (!_blacklisted.Where(a => a.CTIUserID == user.CTIUserID).Any())
                        {
                            _blacklisted.Add(user);
                            _originalBlackListed.Add(user.CTIUserID);
                        }
                    }
                    else
                    {
                        if (!_available.Where(a => a.CTIUserID == user.CTIUserID).Any())
                        {
                            _available.Add(user);
                            _originalOthers.Add(user.CTIUserID);
                        }
                    }
                }
            }
            // Users taken from Core.BlackListed skip the empty-ID and connected-user filter; the
            // ID check only skips users already on the blacklisted side.
            foreach (UserViewModel user in Core.BlackListed.OrderBy(c => c.FirstName).ThenBy(c => c.LastName))
            {
                if (!_blacklisted.Where(a => a.CTIUserID == user.CTIUserID).Any())
                {
                    _blacklisted.Add(user);
                    _originalBlackListed.Add(user.CTIUserID);
                }
            }

            this.LstAvailable.ItemsSource = this._available;
            this.LstBlackListed.ItemsSource = this._blacklisted;
            this.ClearSelections();
        }
        private void ClearSelections()
        {
            this.LstAvailable.SelectedItems.Clear();
            this.LstBlackListed.SelectedItems.Clear();
        }

        private void BtnManageBlacklisted(object sender, RoutedEventArgs e)
        {
            if (UpdateBlackListed())
                this.Close();
        }

        private bool UpdateBlackListed()
        {
            // The join keeps IDs that are blacklisted now but started on the available side. For
            // example, if ID a began available and was moved over, the join yields a and one
            // blacklist request is sent; users who were never moved yield nothing.
            List<string> newBlacklistIDs = this._blacklisted.Join(this._originalOthers, u => u.CTIUserID, o => o, (u, o) => o).ToList();
            foreach (string ctiUserID in newBlacklistIDs)
            {
                Core.SendContactBlacklistRequest(ctiUserID);
            }

            // Mirror case: each ID that is available now but started blacklisted gets one
            // unblacklist request.
            List<string> notBlacklistIDs = this._available.Join(this._originalBlackListed, u => u.CTIUserID, o => o, (u, o) => o).ToList();
            foreach (string ctiUserID in notBlacklistIDs)
            {
                Core.SendContactUnblackListRequest(ctiUserID);
            }
            return true;
        }

        private void BtnCancel_click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        }

        private void BtnAddToRecipients_Click(object sender, RoutedEventArgs e)
        {
            _isSychronizing = true;
            foreach (UserViewModel user in this._toBeAdded)
            {
                // Skips users already on the blacklisted side, so this move adds no second copy.
                if (!this._blacklisted.Contains(user))
                {
                    this._available.Remove(user);
                    this._blacklisted.Add(user);
                }
            }
            this._toBeAdded.Clear();
            _isSychronizing = false;

            this.ClearSelections();
        }

        private void BtnRemoveFromRecipientst_Click(object sender, RoutedEventArgs e)
        {
            _isSychronizing = true;
            foreach (UserViewModel user in this._toBeRemoved)
            {
                if (!this._available.Contains(user))
                {
                    this._blacklisted.Remove(user);
                    this._available.Add(user);
                }
            }
            this._toBeRemoved.Clear();
            _isSychronizing = false;

            this.ClearSelections();
        }

        /// <summary>
        /// Copies this list's selection into _toBeAdded: deselected users are removed and newly
        /// selected users are appended. Events raised during a move are ignored.
        /// </summary>
        private void LstAvailable_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!_isSychronizing)
            {
                foreach (UserViewModel user in e.RemovedItems)
                {
                    this._toBeAdded.Remove(user);
                }
                foreach (UserViewModel user in e.AddedItems)
                {
                    this._toBeAdded.Add(user);
                }
            }
        }

        private void LstSelected_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!_isSychronizing)
            {
                foreach (UserViewModel user in e.RemovedItems)
                {
                    this._toBeRemoved.Remove(user);
                }
                foreach (UserViewModel user in e.AddedItems)
                {
                    this._toBeRemoved.Add(user);
                }
            }
        }

        private void Border_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove needs the left button held down, hence the check; it lets the user drag the
            // window by this border.
            if (e.ChangedButton == MouseButton.Left)
                this.DragMove();
        }
    }
}
