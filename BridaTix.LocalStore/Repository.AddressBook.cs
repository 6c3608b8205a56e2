/*
 * Stores address book entries and their detail rows for the chat user matched by an OS user name,
 * and lists that user's address books. Both lookups join address books to chat users on user id
 * and CTI user id together. StoreAddressBookContact only queues inserts on the context, while
 * StoreAddressBookContacts calls it for each entry and then SaveChanges, so nothing is written
 * before that call.
 */
using BridaTix.Common.JSON;
using BridaTix.LocalStore.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BridaTix.LocalStore
{
    public partial class Repository
    {
        public bool StoreAddressBookContact(string osUser, JSONAPIAbEntryList entry)
        {
            EnsureDBConnected();

            // An entry is added only if its abId names an address book of that OS user; otherwise
            // nothing is queued, yet true is still returned.
            var query = from c in _db.AddressBooks
                        join u in _db.ChatUsers on new { c.UserId, c.CTIUserID } equals new { UserId = u.Id, u.CTIUserID }
                        where u.SOUser == osUser && c.AbID == entry.abId
                        select c;

            if (query.Any())
            {
                // With several matches the first is used, and its UserId and CTIUserID are copied
                // onto the entry and each detail so they belong to the same user.
                var addressBook = query.FirstOrDefault();
                var addressBookEntry = new AddressBookEntry();
                if (addressBook != null)
                {
                    addressBookEntry.AbID = addressBook.AbID;
                    addressBookEntry.UserId = addressBook.UserId;
                    addressBookEntry.CTIUserID = addressBook.CTIUserID;
                    addressBookEntry.AbEntryID = entry.EntryId;
                    addressBookEntry.Company = entry.Company;
                    addressBookEntry.Name = entry.Name;
                    addressBookEntry.Surname = entry.Surname;

                    _db.AddToAddressBookEntries(addressBookEntry);

                    // Each detail row is keyed by the entry's EntryId plus its DataId.
                    foreach (var detail in entry.EntryData)
                    {
                        var addressBookEntryDetail = new AddressBookEntryDetail();
                        addressBookEntryDetail.AbEntryID = entry.EntryId;
                        addressBookEntryDetail.UserId = addressBook.UserId;
                        addressBookEntryDetail.CTIUserID = addressBook.CTIUserID;
                        addressBookEntryDetail.AbEntryDataID = detail.DataId;
                        addressBookEntryDetail.Data = detail.Data;
                        addressBookEntryDetail.ShortNumber = detail.ShortNumber;
                        addressBookEntryDetail.TypeID = detail.TypeId;
                        // A null or empty label is stored as an empty string.
                        addressBookEntryDetail.TypeLabel = String.IsNullOrEmpty(detail.TypeLabel) ? "" : detail.TypeLabel;

                        _db.AddToAddressBookEntryDetails(addressBookEntryDetail);
                    }
                }
            }

            return true;
        }

        public void StoreAddressBookContacts(string osUser, List<JSONAPIAbEntryList> receivedEntries)
        {
            foreach (var entry in receivedEntries)
            {
                this.StoreAddressBookContact(osUser, entry);
            }

            // One save commits every queued entry and detail, and it still runs when the list is
            // empty.
            SaveChanges();
        }

        public List<AddressBook> GetAddressBooks(string osUser)
        {
            EnsureDBConnected();

            var query = from c in _db.AddressBooks
                        join u in _db.ChatUsers on new { c.UserId, c.CTIUserID } equals new { UserId = u.Id, u.CTIUserID }
                        where u.SOUser == osUser
                        orderby c.AbID
                        select c;

            // An OS user with no address books gets an empty list.
            return query.ToList();
        }
    }
}
