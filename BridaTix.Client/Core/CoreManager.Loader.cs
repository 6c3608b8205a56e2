/*
 * Links the DataLoader's requests to socket requests and passes the replies back to it, first for
 * global preferences (hash, list, value) and then for owned sections. Owned sections are handled
 * one at a time: Loader_OwnedPreferenceRequested records the section in _pendingSection and sends
 * its request. SectionLoaded or OnPreferenceValues then clears it and notifies the loader. Once
 * the loader reports all preferences loaded, the image data is read from the local store, a
 * pending-rooms request is sent, and DataLoaded is raised.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BridaTix.Client;
using BridaTix.Client.ViewModels;
using BridaTix.Common;
using BridaTix.Common.Enums;
using BridaTix.Common.JSON;
using BridaTix.Common.ViewModels;

namespace BridaTix.Core
{
    /// <summary>
    /// First data load after each login: answers the DataLoader's requests through the socket
    /// session and hands the replies back to it.
    /// </summary>
    public partial class CoreManager
    {
        /// <summary>The owned section whose reply is awaited, so a later resend is not counted twice.</summary>
        private string _pendingSection;

        /// <summary>
        /// Carries the loader's progress texts to the windows.
        /// </summary>
        public event LoadingMessageEventHandler LoadingMessage;
        public event EventHandler DataLoaded;

        private void RegisterLoaderHandlers()
        {
            _loader.GlobalPreferenceRequested += e =>
            {
                // A hash alone is enough for the loader to compare with its stored copy; otherwise
                // the full list is asked for.
                if (e.OnlyHash)
                    _connection.SendGlobalPreferenceHashRequest(e.PreferenceName);
                else
                    _connection.SendGlobalPreferenceListRequest(e.PreferenceName, false);
            };
            _loader.GlobalPreferenceListRequested += e => _connection.SendGlobalPreferenceListRequest(e.PreferenceName, false);
            _loader.GlobalPreferenceValueRequested += e => _connection.SendGlobalPreferenceValueRequest(e.PreferenceName, e.PreferenceValue, true);
            _loader.OwnedPreferenceRequested += Loader_OwnedPreferenceRequested;
            _loader.LoadingMessagePrinting += e => { if (LoadingMessage != null) LoadingMessage(e); };
            _loader.PreferencesLoaded += Loader_PreferencesLoaded;

            On(RequestType.Preferences_global_hash, m =>
            {
                JSONGlobalPreference pref = ((JSONGlobalPreferenceHashResponse)m).Body;
                // The loader compares this hash with its own to decide whether the list must be
                // fetched.
                _loader.NotifyGlobalHashReceived(pref.PreferenceKey, pref.Hash);
            });
            On(RequestType.Preferences_global_list, m =>
            {
                JSONGlobalPreference pref = ((JSONGlobalPreferenceListResponse)m).Body;
                // The group row must exist before the children are walked, or the loader finds no
                // hash to close the section with.
                GlobalPrefUpdater.EnsureGlobalPreferenceUpdated(prefKey: pref.PreferenceKey, code: "", hash: pref.Hash, isComplete: 0, shortcut: "");
                // A null value list is passed on as empty.
                _loader.NotifyGlobalListReceived(pref.PreferenceKey, pref.Values ?? new List<JSONGlobalPreferenceValue>(), true);
            });
            On(RequestType.Preferences_global_value, m =>
            {
                JSONGlobalPreferenceValue value = ((JSONGlobalPreferenceValueResponse)m).Body;
                // The loader gives the relative file name. Its backslashes are turned into the
                // platform's separator before it is joined to AppFolder.
                string fileName = DataLoader.GetGlobalPrefFileName(value);
                if (!string.IsNullOrEmpty(fileName) && !string.IsNullOrEmpty(value.DocumentData))
                    FileUtility.SaveBinaryFile(Path.Combine(AppFolder, fileName.Replace('\\', Path.DirectorySeparatorChar)), value.DocumentData);
                // The loader is notified even when no file was written.
                _loader.NotifyGlobalValueReceived(value.PreferenceKey, value, true);
            });
            // Owned preferences come as one reply for all keys.
            On(RequestType.Preferences_list, m => OnPreferenceValues(((JSONAllPreferenceValuesResponse)m).Body));
        }

        /// <summary>
        /// Sections served by the web API (fax, address books, managed number, follow-me) are
        /// loaded here when a part handles them; others are marked loaded at once.
        /// </summary>
        partial void LoadApiSection(string section, ref bool handled);

        private void Loader_OwnedPreferenceRequested(OwnedPreferencesEventArgs e)
        {
            // Set before sending, so the reply handler can tell that this section is awaited; a
            // new request overwrites any earlier pending one.
            _pendingSection = e.PreferenceName;
            switch (e.PreferenceName)
            {
                case DataLoader.PBX_KEY:
                    _connection.SendAvailableExtensionsRequest();
                    break;
                case DataLoader.PREFERENCES_KEY:
                    _connection.SendAllPreferenceValuesRequest();
                    break;
                case DataLoader.CONTACTS_KEY:
                    _connection.SendContactListRequest();
                    break;
                case DataLoader.CONFERENCES_KEY:
                    // Asks for the conferences dated from one month ago.
                    _connection.SendLastConferencesRequest(DateUtility.DateFormatNumbers(DateUtility.GetDateGroupDate(HistoryItems.OneMonthAgo)));
                    break;
                default:
                    bool handled = false;
                    // When no part implements LoadApiSection, C# removes the call, handled stays
                    // false, and the section is closed at once.
                    LoadApiSection(e.PreferenceName, ref handled);
                    if (!handled)
                        SectionLoaded(e.PreferenceName);
                    break;
            }
        }

        /// <summary>Tells the loader that the awaited owned section arrived, once.</summary>
        private void SectionLoaded(string section)
        {
            // Replies for sections not awaited, such as contact reloads after invitations, do not
            // notify the loader; a second reply for the same section does not notify it again
            // either.
            if (_pendingSection != section)
                return;
            _pendingSection = null;
            _loader.NotifyOwnedPreferenceLoaded(section);
        }

        private void OnPreferenceValues(List<JSONPreferenceValues> values)
        {
            // ToDictionary throws ArgumentException if two values share a PreferenceKey.
            var received = (values ?? new List<JSONPreferenceValues>()).ToDictionary(v => v.PreferenceKey);
            var prefs = new Dictionary<string, IPreference>();
            // Preferences missing from the reply keep their earlier values but are still put into
            // the new dictionary.
            foreach (IPreference pref in _loader.ServerPreferences)
            {
                JSONPreferenceValues value;
                if (received.TryGetValue(pref.Key, out value))
                {
                    if (!string.IsNullOrEmpty(value.PreferenceType))
                        pref.Type = value.PreferenceType;
                    if (pref is ISingleValuePreference)
                        ((ISingleValuePreference)pref).Value = value.Value;
                    else if (pref is IMultipleValuePreference)
                        ((IMultipleValuePreference)pref).Values = value.Values ?? new List<string>();
                }
                prefs[pref.Key] = pref;
            }
            // The values are replaced on every reply, even when the loader is not waiting for
            // them.
            _preferences.Values = prefs;
            if (_pendingSection != DataLoader.PREFERENCES_KEY)
                return;
            _pendingSection = null;
            // Statuses are cleared first, so only the last key of this load closes the section.
            foreach (IPreference pref in _loader.ServerPreferences)
                pref.Status = "";
            foreach (IPreference pref in _loader.ServerPreferences)
                _loader.NotifyServerPreferenceReceived(pref.Key);
            // With no server preferences, no notification would close the section, so it is closed
            // here.
            if (_loader.ServerPreferences.Count == 0)
                _loader.NotifyOwnedPreferenceLoaded(DataLoader.PREFERENCES_KEY);
        }

        private void Loader_PreferencesLoaded(object sender, EventArgs e)
        {
            var emoticons = _store.GetEmoticonsData(DataLoader.EMOTICONS_IMAGES_KEY);
            // The stored emoticon data must hold "Remapping" and "GlobalKeys" entries, or the
            // indexer throws.
            ImagesHolder.EmoticonsShortcuts = emoticons["Remapping"];
            ImagesHolder.EmoticonsDictionary = emoticons["GlobalKeys"];
            ImagesHolder.Backgrounds = _store.GetBackgroundsData(DataLoader.BACKGROUNDS_IMAGES_KEY);
            ImagesHolder.ContactImages = _store.GetContactImagesData(DataLoader.CONTACTS_IMAGES_KEY);
            ImagesHolder.Loaded = true;
            _preferences.Loaded = true;
            // Sent only after the images and preferences are marked loaded.
            _connection.SendRoomsWithPendingMessagesRequest();
            if (DataLoaded != null)
                DataLoaded(this, EventArgs.Empty);
        }
    }
}
