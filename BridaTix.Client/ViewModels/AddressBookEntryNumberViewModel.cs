/*
 * Holds one number or address of an address-book entry, built either from an API JSON record or
 * from a locally stored detail row; both constructors copy the same five fields. The Is flags
 * classify the entry only by its TypeID string, and some codes set more than one flag: 2 and 6
 * make both IsPhone and IsMobile true.
 */
using BridaTix.Common;
using BridaTix.Common.JSON;
using BridaTix.Common.ViewModels;
using BridaTix.LocalStore.Models;
using Newtonsoft.Json;

namespace BridaTix.Client.ViewModels
{
    public class AddressBookEntryNumberViewModel : BaseModel
    {
        public AddressBookEntryNumberViewModel(JSONAPIAbEntryData entryData)
        {
            ID = entryData.DataId;
            TypeID = entryData.TypeId;
            TypeLabel = entryData.TypeLabel;
            Number = entryData.Data;
            ShortNumber = entryData.ShortNumber;
        }

        public AddressBookEntryNumberViewModel(AddressBookEntryDetail dbData)
        {
            ID = dbData.AbEntryDataID;
            TypeID = dbData.TypeID;
            TypeLabel = dbData.TypeLabel;
            Number = dbData.Data;
            ShortNumber = dbData.ShortNumber;
        }

		public string ShortNumber { get; set; }
        public string Number { get; set; }
		public string TypeLabel { get; set; }
        public string TypeID { get; set; }
        public string ID { get; set; }

        /// <summary>
        /// TypeID is compared as an exact string, so null, empty, padded or unlisted codes make
        /// every flag false.
        /// </summary>
        public bool IsPhone
        {
            get
            {
                switch (TypeID)
                {
                    case "1":
                    case "2":
                    case "5":
                    case "6":
                        return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Codes 3 and 7 are not in the IsPhone list, so a fax number never counts as a phone.
        /// </summary>
        public bool IsFAX
        {
            get
            {
                switch (TypeID)
                {
                    case "3":
                    case "7":
                        return true;
                }
                return false;
            }
        }

        public bool IsMobile
        {
            get
            {
                switch (TypeID)
                {
                    case "2":
                    case "6":
                        return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Codes 4 and 8 appear in no other flag, so a mail entry is never also a phone, fax or
        /// mobile.
        /// </summary>
        public bool IsMail
        {
            get
            {
                switch (TypeID)
                {
                    case "4":
                    case "8":
                        return true;
                }
                return false;
            }
        }
    }
}
