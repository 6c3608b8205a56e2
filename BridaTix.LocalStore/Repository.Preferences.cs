/*
 * Reads and writes preference, emoticon, image and contact rows through the shared _db context,
 * and closes that context on disposal. Global preference rows are upserted one at a time, then
 * read back by key and turned into emoticon maps or image lists with fixed folder prefixes. Server
 * preferences become single- or multiple-value view models. Contacts are inserted only when no
 * match exists for the OS user, and each write ends with SaveChanges.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using System.Data.Common;
using BridaTix.Common.ViewModels;

using System.IO;
using System.Globalization;

using BridaTix.LocalStore.Models;
using BridaTix.Common;
using System.Data.SQLite;

namespace BridaTix.LocalStore
{
	public partial class Repository : IDisposable
	{
		#region DMLs

		/// <summary>
		/// Upserts one global preference row. On a new row, group entries get no value or shortcut.
		/// On an existing row, a matching hash forces IsChecked to 1, otherwise the passed
		/// isChecked is used. Hash and shortcut are overwritten either way.
		/// </summary>
		public void EnsureGlobalPreferenceUpdated(string prefKey, string prefValue, string hash, int isChecked, string shortcut = "")
		{
			int isGroup = 0;
			if (string.IsNullOrEmpty(prefValue))
				isGroup = 1;

			// An empty prefValue marks a group entry, which is matched by key on the group row.
			// Any other entry must match key and value on a non-group row.
			GlobalPreference existingPreference = (from p in _db.GlobalPreferences
											 where p.PrefKey == prefKey && p.IsGroup == isGroup
											 && (isGroup == 1 || p.PrefValue == prefValue)
											 select p).FirstOrDefault();

			if (existingPreference == null)
			{

				existingPreference = new GlobalPreference();
				// The entity is tracked from here on, so the fields set below are still written by
				// SaveChanges.
				_db.AddToGlobalPreferences(existingPreference);	
				existingPreference.PrefKey = prefKey;
				if (isGroup == 0)
				{
					existingPreference.PrefValue = prefValue;
					existingPreference.Shortcut = !string.IsNullOrEmpty(shortcut) ? shortcut : "";
				}
				existingPreference.HashKey = hash;
				existingPreference.IsGroup = isGroup;
				existingPreference.IsChecked = isChecked;
			}
			else
			{
				if (existingPreference.HashKey == hash)
				{
					existingPreference.IsChecked = 1;
				}
				else
				{
					existingPreference.IsChecked = isChecked;
				}
				
				existingPreference.HashKey = hash;
				existingPreference.Shortcut = !string.IsNullOrEmpty(shortcut) ? shortcut : "";
			}

		 	SaveChanges();
		}

		/// <summary>
		/// Type is "cti" only when CTI is enabled and client is not. Every other mix, including
		/// both or neither enabled, gives "client".
		/// </summary>
		public List<IPreference> GetServerPreferences()
		{
			var result = new List<IPreference>();

			var preferencesList = (from p in _db.OwnedPreferences select p).ToList();
			foreach (var preference in preferencesList)
			{
				IPreference item;
				if (preference.IsSingle)
				{
					item = new SingleValuePreferenceViewModel(preference.Code);
				}
				else
				{
					item = new MultipleValuePreferenceViewModel(preference.Code);
				}
				item.ClientEnabled = preference.ClientEnabled;
				item.CTIEnabled = preference.CTIEnabled;
				if (preference.ClientEnabled && !preference.CTIEnabled)
				{
					item.Type = "client";
				}
				else if (!preference.ClientEnabled && preference.CTIEnabled)
				{
					item.Type = "cti";
				}
				else
				{
					item.Type = "client";
				}
				result.Add(item);
			}
			return result;
		}

		/// <summary>
		/// Each PrefValue is split on '-' into group, index and name. For "smileys-7-grin": indexNr
		/// "007", file "Images\Emoticons\smileys\007_grin.png", key ":grin:", Family "Smileys". A
		/// value with fewer than three parts throws IndexOutOfRangeException.
		/// </summary>
		public Dictionary<string, Dictionary<string, EmoticonItem>> GetEmoticonsData(string prefKey)
		{
			var emoticonsData = new Dictionary<string, Dictionary<string, EmoticonItem>>();
			var keys = new Dictionary<string, EmoticonItem>();
			var shortcuts = new Dictionary<string, EmoticonItem>();
			
			emoticonsData.Add("GlobalKeys", keys);
			emoticonsData.Add("Remapping", shortcuts);

			var preferencesList = GetGlobalPreferenceItems(prefKey);
			foreach (var preference in preferencesList)
			{
				var valueParts = preference.PrefValue.Split('-');

				var indexNr = valueParts[1].PadLeft(3, '0');
				var imageName = indexNr + "_" + valueParts[2] + ".png";
				string imageFolder = "Images\\Emoticons\\" + valueParts[0] + "\\";
				var group = valueParts[0];
				
				var key = ":" + valueParts[2] + ":";
				var fileName = Path.Combine(imageFolder, imageName.Trim());
				
				var preferenceItem = new EmoticonItem(key, fileName);

				preferenceItem.Family = CultureInfo.CurrentCulture.TextInfo.ToTitleCase(group);
				preferenceItem.Order = indexNr;
				// Dictionary.Add throws ArgumentException if two rows yield the same key.
				keys.Add(key, preferenceItem);


				var shortcutText = preference.Shortcut;
				if (!string.IsNullOrEmpty(shortcutText))
				{
					//no quotes no commas just space 
					var shortcutsStr = shortcutText.Split(new string[] { " " },StringSplitOptions.RemoveEmptyEntries);

					foreach (string shortcut in shortcutsStr)
					{
						// A shortcut already mapped by an earlier row throws ArgumentException
						// here.
						shortcuts.Add(shortcut, preferenceItem);
					}
				}
			}
				
			return emoticonsData;
		}

		/// <summary>
		/// Returns only non-group rows, so the group entry that EnsureGlobalPreferenceUpdated
		/// writes for an empty value is left out.
		/// </summary>
		private List<GlobalPreference> GetGlobalPreferenceItems(string prefKey)
		{
			return (from p in _db.GlobalPreferences
					   where p.PrefKey == prefKey
					   && p.IsGroup == 0
					   select p).OrderBy(p => p.PrefKey).ToList();
		}

		public List<ImageData> GetBackgroundsData(string prefKey)
		{
			var listItems = GetGlobalPreferenceItems(prefKey);

			var backgroundsData = new List<ImageData>();
			foreach (var preference in listItems)
			{
				var info = new ImageData();
				info.FileName = preference.PrefValue;
				info.IsCustom = false;
				info.Name = preference.PrefValue;
				info.HashData = preference.HashKey;
				// Name keeps the raw value, while FileName ends as the value under the Backgrounds
				// folder.
				info.FileName = "Images\\Backgrounds\\" + preference.PrefValue;
				backgroundsData.Add(info);
			}
			return backgroundsData;
		}

		public List<ImageData> GetContactImagesData(string prefKey)
		{
			var listItems = GetGlobalPreferenceItems(prefKey);

			var contactImagesData = new List<ImageData>();
			foreach (var preference in listItems)
			{
				var info = new ImageData();
				info.FileName = preference.PrefValue;
				info.IsCustom = false;
				info.Name = preference.PrefValue;
				info.HashData = preference.HashKey;
				// Same mapping as GetBackgroundsData, but under the UsersDefaults folder.
				info.FileName = "Images\\UsersDefaults\\" + preference.PrefValue;
				contactImagesData.Add(info);
			}
			return contactImagesData;
		}
		#endregion

		#region Misc

		public void Dispose()
		{
			Dispose(true);
			// The finalizer is suppressed so Dispose(false) does not run again for an object
			// already released.
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Closes an open connection, then disposes it and the context. Any exception is swallowed.
		/// _disposed is set even when _db was null, so later calls do nothing.
		/// </summary>
		public void Dispose(bool disposing)
		{
			if (!_disposed && _db != null)
			{
				try
				{
					if (_db.Connection.State == System.Data.ConnectionState.Open)
						_db.Connection.Close();
					_db.Connection.Dispose();
					_db.Dispose();

				}
				catch { }
				_db = null;
			}
			_disposed = true;
		}

		~Repository()
		{
			Dispose(false);
		}

		private void CleanDatabase(long userID)
		{
			bool result = true;
			result = result && PurgeAllChatRooms(userID);
		}

		/// <summary>
		/// Returns the first user whose SOUser equals osUser, or null when none matches.
		/// </summary>
		private ChatUser GetCurrentChatUser(string osUser)
		{
			return _db.ChatUsers.Where(u => u.SOUser == osUser).FirstOrDefault();
		}

		#endregion

		#region Contacts List

		/// <summary>
		/// Inserts a contact only when none exists for this OS user with the same CTI and ExtNum.
		/// An existing contact is left unchanged and false is returned. True means SaveChanges
		/// reported at least one change.
		/// </summary>
		public bool StoreContact(string osUser, UserViewModel contact)
		{
			EnsureDBConnected();
			var existingContacts = from c in _db.Contacts
						join u in _db.ChatUsers
						on new { UserId = c.UserId, CTIUserID = c.CTIUserID } equals new { UserId = u.Id, CTIUserID = u.CTIUserID } // we don't need CTIUserID. u.id unique is enough. but we couldn't make join on one key
						where u.SOUser == osUser
						&& c.CTI == contact.CTIUserID
						&& ((!string.IsNullOrEmpty(contact.ExtNum)) ? c.ExtNum == contact.ExtNum : c.ExtNum == "")
						select c;

			bool existsContact = existingContacts.Any();
			int dbChanges = 0;
			if (!existsContact)
			{
				// When no user matches, currentUser is null and reading its CTIUserID throws
				// NullReferenceException.
				var currentUser = GetCurrentChatUser(osUser);
				Contact newContact = new Contact();
				_db.AddToContacts(newContact);
				newContact.Owner = currentUser;
				newContact.CTIUserID = currentUser.CTIUserID;
				newContact.UserId = currentUser.Id;
				newContact.CTI = contact.CTIUserID;
				// A null or empty ExtNum is stored as "", which the lookup above compares against,
				// so the contact is found on the next call.
				newContact.ExtNum = !string.IsNullOrEmpty(contact.ExtNum) ? contact.ExtNum : "";

				newContact.FirstName = contact.FirstName;
				newContact.LastName = contact.LastName;
				newContact.FullName = contact.FullName;
				newContact.ImageHash = contact.ImageHash;
				newContact.ChatStatus = Convert.ToInt32(contact.ChatStatus);
				dbChanges = SaveChanges();
			}
			return dbChanges > 0;
		}
		#endregion
	}
}
