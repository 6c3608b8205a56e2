/*
 * Reads a user's address book entries and entry details from the local database, opening the
 * connection through EnsureDBConnected before each query. Both queries keep only rows whose UserId
 * and CTIUserID pair matches a chat user with the given SOUser value, and return the results as a
 * list.
 */
#region

using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using BridaTix.Common.Helpers;
using BridaTix.LocalStore.Models;

#endregion

namespace BridaTix.LocalStore
{
	/// <summary>
	/// Contains the repository definition that provides availability for the DB context.
	/// </summary>
	public partial class Repository : IDisposable
	{
		#region Constants

		private const string LOCALDB_TARGET_VERSION = "0009";

		#endregion

		#region Private Member

		private BridaTixContainer _db;
		private bool _disposed;

		#endregion

		#region AddressBookEntries

		/// <summary>
		/// A null or empty addressBookID skips the book filter, returning entries from every book
		/// of that user, sorted by Surname then Name.
		/// </summary>
		public List<AddressBookEntry> GetAddressBookEntries(string osUser, string addressBookID = "")
		{
			EnsureDBConnected();

			// Both key parts must match; a row matching only on UserId is dropped.
			var results = from e in _db.AddressBookEntries
				join u in _db.ChatUsers
					on new{UserId = e.UserId, CTIUserID = e.CTIUserID}
					equals new{UserId = u.Id, CTIUserID = u.CTIUserID}
				where u.SOUser == osUser &&
				      (String.IsNullOrEmpty(addressBookID) || e.AbID == addressBookID)
				orderby e.Surname, e.Name
				select e;

			return results.ToList();
		}

		#endregion AddressBookEntries

		#region AddressBookEntryDetails

		public List<AddressBookEntryDetail> GetAddressBookEntryDetails(string osUser, string addressBookEntryID)
		{
			EnsureDBConnected();

			// The details of one entry come back ordered by TypeID.
			var results = from e in _db.AddressBookEntryDetails
				join u in _db.ChatUsers
					on new{UserId = e.UserId, CTIUserID = e.CTIUserID}
					equals new{UserId = u.Id, CTIUserID = u.CTIUserID}
				where u.SOUser == osUser &&
				      e.AbEntryID == addressBookEntryID
				orderby e.TypeID
				select e;

			return results.ToList();
		}

		#endregion AddressBookEntryDetails
	}
}
