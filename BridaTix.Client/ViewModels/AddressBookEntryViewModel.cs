/*
 * Represents one address book contact for binding. It is built either from a JSON API entry, which
 * also brings its numbers, or from a local store row, whose numbers can be added one by one
 * through AddNumber. Entries order themselves through CompareTo by comparing SortingString without
 * regard to case. DetailsHeight sizes the details area from the number count and whether a company
 * is set.
 */
using BridaTix.Common.JSON;
using BridaTix.Common.ViewModels;
using BridaTix.LocalStore.Models;
using System;
using System.Collections.Generic;

namespace BridaTix.Client.ViewModels
{
    public class AddressBookEntryViewModel : BaseModel, IAddressBookItem
    {
        public AddressBookEntryViewModel() { }

        /// <summary>
        /// Each EntryData element becomes one number view model, kept in the same order.
        /// </summary>
        public AddressBookEntryViewModel(JSONAPIAbEntryList jsonEntry)
        {
            AddressBookName = jsonEntry.AbName;
            AddressBookID = jsonEntry.abId;
            ID = jsonEntry.EntryId;
            Name = jsonEntry.Name;
            Surname = jsonEntry.Surname;
            Company = jsonEntry.Company;

            foreach (JSONAPIAbEntryData data in jsonEntry.EntryData)
                Numbers.Add(new AddressBookEntryNumberViewModel(data));
        }

        /// <summary>
        /// Starts with an empty number list and leaves AddressBookName unset; numbers can be filled
        /// in with AddNumber.
        /// </summary>
        public AddressBookEntryViewModel(AddressBookEntry dbEntry)
        {
            AddressBookID = dbEntry.AbID;
            ID = dbEntry.AbEntryID;
            Name = dbEntry.Name;
            Surname = dbEntry.Surname;
            Company = dbEntry.Company;
            _numbers = new List<AddressBookEntryNumberViewModel>();
        }

        public string Company { get; set; }

        public string Surname { get; set; }

        public string Name { get; set; }
        
        public string ID { get; set; }

        public string AddressBookID { get; set; }

        public string AddressBookName { get; set; }

        private List<AddressBookEntryNumberViewModel> _numbers = new List<AddressBookEntryNumberViewModel>();
        public List<AddressBookEntryNumberViewModel> Numbers
        {
            get
            {
                return _numbers;
            }
        }

        /// <summary>
        /// Adds 26 per number plus 26 for the company line when one is set: two numbers and a
        /// company give 2 * 26 + 26 = 78.
        /// </summary>
        public int DetailsHeight
        {
            get
            {
                return Numbers.Count * 26 + 26 * (HasCompany ? 1 : 0);
            }
        }
        
        public bool HasCompany
        {
            get
            {
                return !String.IsNullOrEmpty(Company);
            }
        }

        public void AddNumber(AddressBookEntryNumberViewModel numberVM)
        {
            _numbers.Add(numberVM);
        }

        public int CompareTo(IAddressBookItem other)
        {
            // A null other sorts after this entry. Otherwise the comparison is ordinal and ignores
            // case, so sorting strings that differ only in case compare equal.
            if (other == null)
                return -1;
            
            return String.Compare(SortingString, other.SortingString, StringComparison.OrdinalIgnoreCase);
        }

        public string InitialLetter
        {
            get {
                // An empty or null surname yields a single space; otherwise the result is the
                // first character uppercased, so "xyz" gives "X".
                if (string.IsNullOrEmpty(Surname))
                    return " ";
                else
                    return Surname.Substring(0, 1).ToUpper();
            }
        }


        public string SortingString
        {
            get
            {
                // The sort key is the initial letter, then surname, name and ID, so an entry without
                // a surname sorts under the blank divider. The ID keeps entries with the same name
                // distinct.
                return InitialLetter + (Surname + Name + ID).Trim();
            }
        }

    }
}
