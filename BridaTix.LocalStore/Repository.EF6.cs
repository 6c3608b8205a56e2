/*
 * Reads and writes per-OS-user data (users, preferences and chat contacts) through an Entity
 * Framework context. Each method opens its own CtiContext in a using block, so no tracked entities
 * or connections are shared between calls, and Dispose has nothing to release. Users are found by
 * OsUser with SingleOrDefault, so two rows with the same OsUser make those lookups throw.
 * SetGroupPreferences sends each entry through TryUpsertPreference. AddContact links a user to a
 * contact through an "owner" ChatUser row and an "XMPP" ChatUser row.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Diagnostics.Contracts;
using System.Data.Entity;
using BridaTix.Common.ViewModels;
using BridaTix.LocalStore.Models;
using Common.Logging;
using System.Data.Entity.Infrastructure;
using BridaTix.Common;

using System.Data.SQLite;
using System.Diagnostics;
using BridaTix.Common.Helpers;
namespace BridaTix.LocalStore {
	public class Repository : IDisposable {
		/// <summary>
		/// Named after the runtime type, so a subclass logs under its own name.
		/// </summary>
		private readonly ILog log;

		public bool ExceptionWhenSavingChanges { get; set; }
		public string PreferenceExtension {
			get { return "pg"; }
		}

		public Repository() {
			log = LogManager.GetLogger(this.GetType());
		}

		public void Dispose() {
		}

		/// <summary>
		/// Returns null when no row matches and createdNewIfNotExists is false; otherwise the new
		/// user is inserted and saved before it is returned.
		/// </summary>
		public User GetUser(string osUser, bool createdNewIfNotExists = false) {
			Contract.Requires(!String.IsNullOrWhiteSpace(osUser), "osUser must not be null or empty");

			using(var repository = new CtiContext()) {
				var u = repository.Users.SingleOrDefault(item => item.OsUser == osUser);

				// create a new record if user not exist
				if(u == null && createdNewIfNotExists) {
					var user = new User() { OsUser = osUser };

					repository.Users.Add(user);
					repository.SaveChanges();
					return user;
				}

				return u;
			}
		}

		/// <summary>
		/// Uses a fresh context, so only rows already saved are counted.
		/// </summary>
		public long CountUsers() {
			using(var db = new CtiContext()) {
				return db.Users.Count();
			}
		}

		/// <summary>
		/// Inserts without a lookup, so callers must first make sure the OsUser is absent, or later
		/// SingleOrDefault lookups on it throw.
		/// </summary>
		public User CreateNewUser(string osUser) {
			Contract.Requires(!String.IsNullOrWhiteSpace(osUser), "osUser must not be null or empty");

			using(var db = new CtiContext()) {
				var user = new User() { OsUser = osUser };

				db.Users.Add(user);
				db.SaveChanges();
				return user;
			}
		}

		public bool IsAgreementChecked(string osUser) {
			Contract.Requires(!String.IsNullOrWhiteSpace(osUser), "osUser must not be null or empty");

			using(var db = new CtiContext()) {
				// The preference is matched through its User navigation, so no separate user
				// lookup is needed.
				var pref = db.Preferences.SingleOrDefault(p => p.User.OsUser == osUser && p.PrefKey == Const.PREF_DISCLAIMER);

				// A missing row reads as false; Convert.ToBoolean parses stored text such as
				// "True" and throws FormatException on other text.
				return pref == null ? false : Convert.ToBoolean(pref.PrefValue);
			}
		}

		public void SetAgreementChecked(string osUser, bool value) {
			Contract.Requires(!String.IsNullOrWhiteSpace(osUser), "osUser must not be null or empty");

			SetPreference(osUser, Const.PREF_DISCLAIMER, value);
		}

		/// <summary>
		/// A null group returns false; otherwise every entry is tried on its own and failures are
		/// only logged, so the result is true even when some entries were not written.
		/// </summary>
		public bool SetGroupPreferences(PreferenceGroup group) {
			if(group == null) {
				return false;
			}

			foreach(var p in group.Preferences) {
				// TryUpsertPreference also returns false when the stored value is unchanged, so
				// that case is logged here as well.
				if(!TryUpsertPreference(group.OsUser, p.PrefKey, p.PrefValue, p.GroupCode)) {
					log.ErrorFormat("Error! Can't set preference with this OsUser '{0}', PrefKey '{1}' & PrefValue '{2}'", group.OsUser, p.PrefKey, p.PrefValue);
				}
			}

			// Counts every entry in the group, not just the ones written.
			log.Debug(String.Format("{0} preference values saved...", group.Preferences.Count));
			return true;
		}

		/// <summary>
		/// Creates the user when missing and adds or updates the preference in the same context, so
		/// both are saved by one SaveChanges. A null prefValue throws at its ToString call, because
		/// dynamic binding fails on a null reference.
		/// </summary>
		public bool TryUpsertPreference(string osUser, string prefKey, dynamic prefValue, string groupCode) {
			Contract.Requires(!String.IsNullOrWhiteSpace(osUser), "osUser must not be null or empty");
			Contract.Requires(!String.IsNullOrWhiteSpace(prefKey), "prefKey must not be null or empty");

			using(var db = new CtiContext()) {
				bool isAdded = false;

				var user = db.Users.SingleOrDefault(u => u.OsUser == osUser);
				if(user == null) {
					user = new User() { OsUser = osUser };
					db.Users.Add(user);
					// CountUsers opens a separate context and the user above is not saved yet, so
					// this is 1 when exactly one other user is already stored.
					if(CountUsers() == 1) {
						isAdded = true;
					}
				}

				// For a user just added, the database query finds nothing for that OsUser, so a
				// new preference row is created.
				var pref = db.Preferences.SingleOrDefault(p => p.User.OsUser == osUser && p.PrefKey == prefKey);

				if(pref == null) {
					pref = new Preference() { PrefKey = prefKey, GroupCode = groupCode, User = user, PrefValue = prefValue.ToString() };
					db.Preferences.Add(pref);
				} else {
					// prevent update values if wasn't changed
					if(pref.PrefValue == prefValue.ToString())
						return false;

					pref.PrefValue = prefValue.ToString();
				}

				db.SaveChanges();
				return true;
			}
		}

		public void CountUnchecked(string prefKey, int isGroup, string osUser) {
		}

		public void SetPreference(string osUser, string prefKey, dynamic prefValue) {
			Contract.Requires(!String.IsNullOrWhiteSpace(osUser), "osUser must not be null or empty");
			Contract.Requires(!String.IsNullOrWhiteSpace(prefKey), "prefKey must not be null or empty");
		}

		public string GetPreferenceValue(string prefKey, string groupCode = "Default", bool isUserSpecified = false, bool isChild = false, string osUser = null) {
			return string.Empty;
		}

		public bool UpdateContacts(List<UserViewModel> contacts, string osUser) {
			Contract.Requires(!String.IsNullOrWhiteSpace(osUser), "osUser must not be null or empty");

			// With true, the user row is created and saved when absent.
			var user = GetUser(osUser, true);
			return false;

		}
		public bool UpsertContact(UserViewModel contact, string osUser) {
			return false;
		}
		public UserViewModel GetContact(string contactCTI, string osUser) {
			Contract.Requires(!String.IsNullOrWhiteSpace(osUser), "osUser must not be null or empty");

			return null;
		}
		public void CreateOrUpdateContactImage(UserImageViewModel contact, string osUser) {
			Contract.Requires(!String.IsNullOrWhiteSpace(osUser), "osUser must not be null or empty");

			return;
		}
		public UserImageViewModel GetContactImage(string contactCTI, string osUser) {
			Contract.Requires(!String.IsNullOrWhiteSpace(osUser), "osUser must not be null or empty");

			return default(UserImageViewModel);
		}
		public List<UserViewModel> GetContacts(string osUser) {
			Contract.Requires(!String.IsNullOrWhiteSpace(osUser), "osUser must not be null or empty");

			return default(List<UserViewModel>);
		}
		public List<PresenceReason> GetPresenceReasons(string osUser) {
			Contract.Requires(!String.IsNullOrWhiteSpace(osUser), "osUser must not be null or empty");

			return default(List<PresenceReason>);
		}
		public List<PresenceReason> GetPresenceReasonsWithDefault(string osUser) {
			Contract.Requires(!String.IsNullOrWhiteSpace(osUser), "osUser must not be null or empty");

			return default(List<PresenceReason>);
		}
		public List<PresenceReason> GetPresenceReasonsWithoutDefault(string osUser) {
			Contract.Requires(!String.IsNullOrWhiteSpace(osUser), "osUser must not be null or empty");

			return default(List<PresenceReason>);
		}
		public bool UpdatePresenceReasons(List<PresenceReason> reasons, string osUser) {
			Contract.Requires(!String.IsNullOrWhiteSpace(osUser), "osUser must not be null or empty");

			return false;
		}
		public bool AddContact(UserViewModel contact, string osUser) {
			bool result = false;

			// A null contact or a blank osUser skips all work and returns false.
			if(contact != null && !String.IsNullOrWhiteSpace(osUser)) {
				using(var repository = new CtiContext()) {
					var user = repository.Users.SingleOrDefault(u => u.OsUser == osUser);
					// The owner row is found by its category, as it is created below.
					var owner = repository.ChatUsers.SingleOrDefault(o => o.Owner.OsUser == osUser && o.ContactCategory == "owner");
					// Matched by the contact's CTI, Type 0 and the "XMPP" category alone, not by
					// owner, so an existing row for any owner skips the creation below.
					var c = repository.ChatUsers.SingleOrDefault(i => i.User.CTI == contact.CTI && i.User.Type == 0 && i.ContactCategory == "XMPP");

					// add user if not exist
					if(user == null) {
						// A new user takes its Dn from the contact being added.
						user = new User() {
							OsUser = osUser,
							Dn = contact.DN
						};
						repository.Users.Add(user);
					}

					// add owner if not exist
					if(owner == null) {
						// Owner and User both point at the same user; this is the row the category
						// lookup above finds.
						owner = new ChatUser() {
							Owner = user,
							User = user,
							ContactCategory = "owner"
						};
						repository.ChatUsers.Add(owner);
					}

					if(c == null) {
						// Any ChatUser whose user has this CTI and Type 0, whatever its category;
						// SingleOrDefault throws if there is more than one.
						var o = repository.ChatUsers.SingleOrDefault(i => i.User.CTI == contact.CTI && i.User.Type == 0);

						if(o == null) {
							// A ChatUser with no owner or category is created only to carry a new
							// User with the contact's CTI, which the XMPP row below then shares.
							o = new ChatUser() {
								User = new User() {
									CTI = contact.CTI,
									Type = 0
								}
							};
							repository.ChatUsers.Add(o);
						}

						c = new ChatUser() {
							Owner = user,
							User = o.User,
							ContactCategory = "XMPP"
						};
						repository.ChatUsers.Add(c);
					}

					// One SaveChanges inserts the new user, owner, holder and XMPP rows together.
					repository.SaveChanges();
					return true;
				}
			}

			return result;
		}
		public bool EditContact(UserViewModel contact, string osUser) {
			return false;
		}
		public UserViewModel GetContactFromContacts(string contactCTI, string osUser) {
			return default(UserViewModel);
		}
		public void DeleteContact(string contactCTI, string osUser) {
			Contract.Requires(!String.IsNullOrWhiteSpace(osUser), "osUser must not be null or empty");
		}
		public bool AddCallHistory(CallHistory call, string osUser) {
			bool result = false;

			if(call != null && !String.IsNullOrWhiteSpace(osUser)) {
				using(var repository = new CtiContext()) {
					result = true;
				}
			}

			return result;
		}
		public void DeleteCallHistories(string osUser) {
			Contract.Requires(!String.IsNullOrWhiteSpace(osUser), "osUser must not be null or empty");
		}
		public List<AddressBook> GetAddressBooks(string osUser) {
			Contract.Requires(!String.IsNullOrWhiteSpace(osUser), "osUser must not be null or empty");

			return default(List<AddressBook>);
		}
		public bool UpdateAddressBooks(List<AddressBook> addressbooks, string osUser) {
			Contract.Requires(!String.IsNullOrWhiteSpace(osUser), "osUser must not be null or empty");

			return false;
		}
		public void DeletePresenceReasons(string osUser) {
			Contract.Requires(!String.IsNullOrWhiteSpace(osUser), "osUser must not be null or empty");
		}
		public void DeleteAddressBooks(string osUser) {
			Contract.Requires(!String.IsNullOrWhiteSpace(osUser), "osUser must not be null or empty");
		}
		public void DeleteContactsFromAddressBook(string abId, string osUser) {
			Contract.Requires(!String.IsNullOrWhiteSpace(osUser), "osUser must not be null or empty");
		}
		public List<ContactGroup> GetContactGroups(string osUser) {
			return default(List<ContactGroup>);
		}
		public ContactGroup GetContactGroup(string groupId, string osUser) {
			return default(ContactGroup);
		}
		public bool UpdateContactGroups(List<ContactGroup> groups, string osUser) {
			return false;
		}
		/// <summary>
		/// Returns true only when a matching row was found and its removal saved; a missing user is
		/// logged as a warning and gives false.
		/// </summary>
		public bool TryDeleteUser(string osUser) {
			Contract.Requires(!String.IsNullOrWhiteSpace(osUser), "osUser must not be null or empty");

			using(var db = new CtiContext()) {
				var user = db.Users.SingleOrDefault(u => u.OsUser == osUser);

				if(user != null) {
					db.Users.Remove(user);
					db.SaveChanges();

					log.DebugFormat("Success! User definitely deleted. OsUser: {0}", osUser);
					return true;
				}

				log.WarnFormat("Damn! User not found. OsUser: {0}", osUser);
			}

			return false;
		}
	}
}
