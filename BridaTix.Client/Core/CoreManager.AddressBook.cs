using System;
using System.Collections.Generic;
using System.Linq;
using BridaTix.Client.ViewModels;
using BridaTix.Common;
using BridaTix.Common.JSON;
using BridaTix.Common.Types;
using BridaTix.LocalStore.Models;

namespace BridaTix.Core
{
    /// <summary>
    /// Address books: the web API's books and entries are cached in the store; searches and letter jumps
    /// read the store.
    /// </summary>
    public partial class CoreManager
    {
        private readonly MTObservableCollection<AddressBookViewModel> _addressBooks = new MTObservableCollection<AddressBookViewModel>();
        private List<IAddressBookItem> _addressBookItems = new List<IAddressBookItem>();

        /// <summary>
        /// Entries with one divisor per initial letter, sorted, as AddressBookManagerControl shows them.
        /// </summary>
        public List<IAddressBookItem> AddressBookItems { get { return _addressBookItems; } }

        public event EventHandler AddressBookChanged;

        /// <summary>
        /// The answer (AbGetList, then AbGetEntryList for each changed book) comes back through the web API's
        /// ReceivedMessage.
        /// </summary>
        public void LoadAddressBooks()
        {
            _api.AbGetList();
        }

        private void OnAddressBooksReceived(JSONAPIAbGetListResponse response)
        {
            if (response.Body == null || response.Body.AbList == null)
                return;
            foreach (JSONAPIAbName ab in response.Body.AbList)
            {
                IAddressBook stored = LocalStore.SaveAddressBook(OSUser, ab);
                AddressBookViewModel vm = _addressBooks.FirstOrDefault(b => b.ID == ab.AbId);
                if (vm == null)
                    _addressBooks.Add(vm = new AddressBookViewModel(ab));
                if (stored.IsChanged || !vm.Loaded)
                    _api.AbGetEntryList(new AbRequestFields { AbId = ab.AbId });
            }
        }

        private void OnAddressBookEntriesReceived(JSONAPIAbGetListEntryResponse response)
        {
            if (response.Body == null || response.Body.EntryList == null)
                return;
            LocalStore.StoreAddressBookContacts(OSUser, response.Body.EntryList);
            foreach (AddressBookViewModel vm in _addressBooks.Where(b => response.Body.EntryList.Any(e => e.abId == b.ID)))
                vm.Loaded = true;
            SearchAddressBook("");
        }

        /// <summary>
        /// Entries whose name, surname, company or number holds the text; an empty text gives them all.
        /// </summary>
        public List<IAddressBookItem> SearchAddressBook(string searchText)
        {
            var items = new List<IAddressBookItem>();
            foreach (AddressBookEntry entry in LocalStore.GetAddressBookEntries(OSUser))
            {
                var vm = new AddressBookEntryViewModel(entry);
                foreach (AddressBookEntryDetail detail in LocalStore.GetAddressBookEntryDetails(OSUser, entry.AbEntryID))
                    vm.AddNumber(new AddressBookEntryNumberViewModel(detail));
                if (string.IsNullOrEmpty(searchText) || Matches(vm, searchText))
                    items.Add(vm);
            }
            foreach (string initial in items.Select(i => i.InitialLetter).Distinct().ToList())
                items.Add(new AddressBookInitialDivisorViewModel(initial[0]));
            items.Sort();
            _addressBookItems = items;
            AddressBookChanged?.Invoke(this, EventArgs.Empty);
            return items;
        }

        /// <summary>
        /// The first divisor whose letter is among the initials ("ABC"; "_" for anything else), for the
        /// control's letter jump.
        /// </summary>
        public IAddressBookItem FindAddressBookBookmark(string initials)
        {
            return _addressBookItems.OfType<AddressBookInitialDivisorViewModel>()
                .FirstOrDefault(d => initials == "_" ? !char.IsLetter(d.InitialLetter[0]) : initials.Contains(d.InitialLetter));
        }

        private static bool Matches(AddressBookEntryViewModel vm, string text)
        {
            return new[] { vm.Name, vm.Surname, vm.Company }.Concat(vm.Numbers.Select(n => n.Number))
                .Any(s => s != null && s.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0);
        }
    }
}
