/*
 * Address book separator row for an initial letter. It sorts among other IAddressBookItem entries
 * by using its letter as the SortingString.
 */
using BridaTix.Common.ViewModels;
using System;

namespace BridaTix.Client.ViewModels
{
    public class AddressBookInitialDivisorViewModel : BaseModel, IAddressBookItem, IComparable<IAddressBookItem>
    {
        /// <summary>
        /// The parameterless constructor leaves a single space as the letter.
        /// </summary>
        private string _initialLetter = " ";

        public AddressBookInitialDivisorViewModel() : base() { }

        public AddressBookInitialDivisorViewModel(char initialLetter)
        {
            _initialLetter = initialLetter.ToString();
        }

        public string InitialLetter { 
            get
            {
                return _initialLetter;
            }
        }

        public string SortingString
        {
            get
            {
                return _initialLetter;
            }
        }

        /// <summary>
        /// A null item compares after this one, and comparison is ordinal and case-insensitive, so
        /// "b" equals "B", and "B" sorts before "Bianchi" because a shorter prefix comes first.
        /// </summary>
        public int CompareTo(IAddressBookItem other)
        {
            if (other == null)
            {
                return -1;
            }

            return (string.Compare(SortingString, other.SortingString, StringComparison.OrdinalIgnoreCase));
        }
    }
}
