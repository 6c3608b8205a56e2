/*
 * Loads named sections one request at a time through events; the host answers each request by
 * calling one of the Notify methods back. RetrieveNextPreference picks the first section not yet
 * loaded and raises one request. Each Notify handler records the result through GlobalPrefUpdater,
 * marks the section loaded when it is finished, and calls RetrieveNextPreference again, so the
 * chain moves forward only on callbacks. Global image sections go through a hash check, then a
 * child list, then one value request per unchecked child. When no section is left,
 * PreferencesLoaded is raised and Done becomes true.
 */
using System;
using System.Collections.Generic;

using log4net;
using System.Reflection;
using BridaTix.Common.JSON;
using BridaTix.Common.ViewModels;
using BridaTix.LocalStore;
using System.Threading;

namespace BridaTix.Client
{
    public class DataLoader
    {
        #region constants
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private readonly bool _isGlobalLoaded;
        #endregion

        #region constants
        /// <summary>
        /// Keys of the three global image sections; GetGlobalPrefFileName also switches on them to
        /// choose an image folder.
        /// </summary>
        public const string BACKGROUNDS_IMAGES_KEY = "backgrounds_windows";
        public const string CONTACTS_IMAGES_KEY = "default_contact_images";
        public const string EMOTICONS_IMAGES_KEY = "emoticons";

        /// <summary>
        /// Keys of the owned sections; ClearNotGlobalPreferences resets exactly these eight.
        /// </summary>
        public const string PBX_KEY = "PBX";
        public const string PREFERENCES_KEY = "Preferences";
        public const string ADDRESSBOOKS_KEY = "AddressBooks";
        public const string FAXES_KEY = "Fax";
        public const string CONTACTS_KEY = "Contacts";
        public const string CONFERENCES_KEY = "Conferences";
        public const string FOLLOW_ME_KEY = "FollowMe";
        public const string MANAGED_NUMBER_KEY = "ManagedNumber";

        /// <summary>
        /// Subfolders under Images used by GetGlobalPrefFileName; the emoticon folder name also
        /// serves as that section's display name.
        /// </summary>
        public const string BACKGROUNDS_IMAGES_FOLDER = "Backgrounds";
        public const string CONTACTS_IMAGES_FOLDER = "UsersDefaults";
        public const string EMOTICONS_IMAGES_FOLDER = "Emoticons";
        #endregion

        #region member

        /// <summary>
        /// Every section keyed by its Code. Add throws on a duplicate key, so each key appears
        /// once, and IsLoaded on these entries decides which section RetrieveNextPreference
        /// requests next.
        /// </summary>
        private Dictionary<string, LoadingSection> _sections = new Dictionary<string, LoadingSection>();

        #region pref caches
        private static List<GlobalPreferenceViewModel> _globalCodes;
        /// <summary>
        /// Server preferences whose Status NotifyServerPreferenceReceived sets to Ready;
        /// AssignRepository replaces the whole list.
        /// </summary>
        private List<IPreference> _serverPreferences = new List<IPreference>();
        
        #endregion

        private bool _done = false;
        

       
        #endregion

        #region ctor
        /// <summary>
        /// Registers the three global image sections (IsGlobal true) and the eight owned sections,
        /// all unloaded; Name is the text shown in loading messages.
        /// </summary>
        public DataLoader()
        {
            _sections.Add(BACKGROUNDS_IMAGES_KEY, new LoadingSection() { Name = "Sfondi", Code = BACKGROUNDS_IMAGES_KEY, IsLoaded = false, IsGlobal = true });
            _sections.Add(CONTACTS_IMAGES_KEY, new LoadingSection() { Name = "Immagini Contatti", Code = CONTACTS_IMAGES_KEY, IsLoaded = false, IsGlobal = true });
            _sections.Add(EMOTICONS_IMAGES_KEY, new LoadingSection() { Name = EMOTICONS_IMAGES_FOLDER, Code = EMOTICONS_IMAGES_KEY, IsLoaded = false, IsGlobal = true });

            _sections.Add(PBX_KEY, new LoadingSection() { Name = PBX_KEY, Code = PBX_KEY, IsLoaded = false });
            _sections.Add(PREFERENCES_KEY, new LoadingSection() { Name = "Preferenze", Code = PREFERENCES_KEY, IsLoaded = false });
            _sections.Add(CONTACTS_KEY, new LoadingSection() { Name = "Contatti", Code = CONTACTS_KEY, IsLoaded = false });
            _sections.Add(FAXES_KEY, new LoadingSection() { Name = FAXES_KEY, Code = FAXES_KEY, IsLoaded = false });
            _sections.Add(ADDRESSBOOKS_KEY, new LoadingSection() { Name = "Rubriche", Code = ADDRESSBOOKS_KEY, IsLoaded = false });
            _sections.Add(CONFERENCES_KEY, new LoadingSection() { Name = "Conferenze", Code = CONFERENCES_KEY, IsLoaded = false });
            _sections.Add(MANAGED_NUMBER_KEY, new LoadingSection() { Name = "Numero Gestito", Code = MANAGED_NUMBER_KEY, IsLoaded = false });
            _sections.Add(FOLLOW_ME_KEY, new LoadingSection() { Name = "Forwarding", Code = FOLLOW_ME_KEY, IsLoaded = false });  
        }
        #endregion

        #region public members
        public bool IsGlobalLoaded
        {
            get
            {
                return _isGlobalLoaded;
            }
        }

        /// <summary>
        /// Returns the live list, so Status changes made by NotifyServerPreferenceReceived are
        /// visible to callers.
        /// </summary>
        public List<IPreference> ServerPreferences { get { return _serverPreferences; } }

        public bool Done { get { return _done; } }
        #endregion

        #region public methods

        /// <summary>
        /// Hands the repository to GlobalPrefUpdater, which every lookup and save here goes
        /// through, and takes its server preference list in place of the empty one.
        /// </summary>
        public void AssignRepository(Repository localStorage)
        {
            GlobalPrefUpdater.AssignRepository(localStorage);
            _serverPreferences = GlobalPrefUpdater.GetServerPreferences();
        }

        /// <summary>
        /// Returns the first section in the dictionary's enumeration whose IsLoaded is false, or
        /// null once all are loaded; that null is the end signal for RetrieveNextPreference.
        /// </summary>
        LoadingSection GetNextUnloadedPref()
        {
            foreach (LoadingSection section in _sections.Values)
            {
                if (!section.IsLoaded)
                    return section;
            }

            return null;
        }

        /// <summary>
        /// Asks for a child entry of prefKey with the not-yet-checked filter on; a null result
        /// means no child is left to request.
        /// </summary>
        GlobalPreferenceViewModel NextChildToBeRetrieved(string prefKey)
        {
            Log.DebugFormat("Loader: Retrieving " + prefKey);


            return GetGlobalPreferenceViewModel(prefKey, true, true);
        }

        GlobalPreferenceViewModel GetGlobalPreferenceViewModel(string prefKey, bool isChild, bool onlyNotChecked, string prefValue="")
        {
            return GlobalPrefUpdater.GetGlobalPreference(prefKey, isChild, onlyNotChecked, prefValue);
        }

        /// <summary>
        /// True only when the main (non-child) entry exists and has a non-empty HashKey; a missing
        /// entry and an empty hash both give false.
        /// </summary>
        bool CheckHasMainHash(string prefKey)
        {
            GlobalPreferenceViewModel gpvm = GetGlobalPreferenceViewModel(prefKey, isChild: false, onlyNotChecked: false);

            bool exists = (gpvm != null);

            bool hashEmpty = true;
            if(exists)
                hashEmpty = string.IsNullOrEmpty(gpvm.HashKey);

            return (exists && !hashEmpty);
        }

        /// <summary>
        /// Advances the load by one step. With no unloaded section left, it raises
        /// PreferencesLoaded, sets NetworkMonitor.LoaderDone and Done, and stops. Otherwise it
        /// raises exactly one request and returns, leaving the next step to a Notify callback.
        /// </summary>
        public void RetrieveNextPreference()
        {
            LoadingSection toBeLoaded = GetNextUnloadedPref();

            if (toBeLoaded == null)
            {
                Log.DebugFormat("Loader: Fatto!");
                RaisePreferencesLoadCompleted();
                Client.Utilities.NetworkMonitor.LoaderDone = true;
                _done = true;
                return;
            }

            // A global section asks for the hash only (onlyHash true) when a main hash is already
            // stored, so that NotifyGlobalHashReceived has something to compare; without one it
            // passes false.
            if (toBeLoaded.IsGlobal)
            {
                string prefKey = toBeLoaded.Code;
                // elemento che ha una sezione di gestione degli elementi aggiungibili, ovvero gestito da hash

                bool sectionHasHash = CheckHasMainHash(prefKey);

                if (!sectionHasHash)
                {
                    Log.DebugFormat("Loader: Caricamento " + toBeLoaded.Name);
                    RaiseLoadingMessagePrinting("Caricamento " + toBeLoaded.Name);
                    RaiseGlobalPreferenceRequested(prefKey, false);
                    
                    
                    
                }
                else
                {
                    Log.DebugFormat("Loader: Caricamento " + toBeLoaded.Name);
                    RaiseLoadingMessagePrinting("Caricamento " + toBeLoaded.Name);
                    RaiseGlobalPreferenceRequested(prefKey, true);
                }
            }
            else
            {

                // Owned sections are finished by NotifyOwnedPreferenceLoaded, or, for Preferences,
                // through NotifyServerPreferenceReceived.
                RaiseLoadingMessagePrinting("Caricamento " + toBeLoaded.Name);
                RaiseOwnedPreferenceRequested(toBeLoaded.Code);
            }
        }
        #region received notifies
        /// <summary>
        /// Compares the server hash with the stored main hash. Equal, or nothing stored, saves the
        /// main entry as complete, marks the section loaded and moves on. A different hash stores
        /// the new hash, asks for the child list, saves the main entry as incomplete and leaves the
        /// section unloaded. With no main entry stored, nothing is done and no further request is
        /// raised from here.
        /// </summary>
        public void NotifyGlobalHashReceived(string prefKey, string hash)
        {
            GlobalPreferenceViewModel pref = GetGlobalPreferenceViewModel(prefKey, false, onlyNotChecked: false);
            if (pref != null)
            {
                if (string.IsNullOrEmpty(pref.HashKey) || pref.HashKey == hash)
                {
                    // si! numeri uguali o db vuoto
                    // hash coincidente con locale
                    Log.DebugFormat("Loader: Preferenza " + prefKey + " UGUALE! segno la sezione completata e continuo con la prossima");
                    pref.HashKey = hash;
                    _sections[prefKey].IsLoaded = true;


                    GlobalPrefUpdater.EnsureGlobalPreferenceUpdated(
                       prefKey: prefKey,
                       code: "",
                       hash: hash,
                       isComplete: 1,
                        shortcut: "");




                    RaiseLoadingMessagePrinting("Caricamento " + _sections[pref.PrefKey].Name + " completato");
                    RetrieveNextPreference();
                }
                else
                {
                    // numeri diversi, si fa un giro di get di tutti le prefs


                    pref.HashKey = hash;

                    // The child list comes back through NotifyGlobalListReceived, which saves the
                    // children and starts the per-child requests.
                    RaiseRequestGlobalList(prefKey);

                    GlobalPrefUpdater.EnsureGlobalPreferenceUpdated(
                       prefKey: prefKey,
                       code: "",
                       hash: hash,
                       isComplete: 0,
                        shortcut: "");


                    _sections[prefKey].IsLoaded = false;
                }
            }

        }

        /// <summary>
        /// Saves every listed child with its hash and shortcut as incomplete (isComplete 0) and
        /// updates the HashKey of a child that is already held. With afterUpdateLaunchCheck false
        /// it only stores the list. An empty list saves nothing and, with the flag set, goes
        /// straight to finishing the section.
        /// </summary>
        public void NotifyGlobalListReceived(string prefKey, List<JSONGlobalPreferenceValue> values, bool afterUpdateLaunchCheck)
        {
            foreach (JSONGlobalPreferenceValue value in values)
            {
                GlobalPreferenceViewModel preExisting = GetGlobalPreferenceViewModel(prefKey, true, false, value.Code);

                if (preExisting != null && preExisting.HashKey != value.Hash)
                {
                    preExisting.HashKey = value.Hash;
                }

                    

                GlobalPrefUpdater.EnsureGlobalPreferenceUpdated(
                    prefKey: prefKey,
                    code: value.Code,
                    hash: value.Hash,
                    isComplete: 0,
                    shortcut: value.Shortcut
                    );

            }


            if (afterUpdateLaunchCheck)
                RetrieveNextChildPreference(prefKey);
        }
        
        /// <summary>
        /// Requests one unchecked child at a time; each answer arrives in
        /// NotifyGlobalValueReceived, which calls back here, until no child is left. Then the main
        /// entry is saved as complete with its current hash, the section is marked loaded and the
        /// next section is requested.
        /// </summary>
        void RetrieveNextChildPreference(string prefKey)
        {
            GlobalPreferenceViewModel gp = NextChildToBeRetrieved(prefKey);
            if (gp != null)
            {
               
                    Log.DebugFormat("Loader: Richiesta " + gp.PrefValue);

                    RaiseRequestGlobalValue(prefKey, gp.PrefValue);
                
            }
            else
            {
                GlobalPreferenceViewModel pref = GetGlobalPreferenceViewModel(prefKey, isChild: false, onlyNotChecked: false);

                GlobalPrefUpdater.EnsureGlobalPreferenceUpdated(
                  prefKey: prefKey,
                  code: "",
                  hash: pref.HashKey,
                  isComplete: 1,
                    shortcut: "");

                RaiseLoadingMessagePrinting("Caricamento " + _sections[prefKey].Name + " completato");
                _sections[prefKey].IsLoaded = true;
                RetrieveNextPreference();
            }
        }

        /// <summary>
        /// Saves one child as complete, storing a null shortcut as empty, then continues the child
        /// loop when afterUpdateLaunchCheck is true.
        /// </summary>
        public void NotifyGlobalValueReceived(string prefKey, JSONGlobalPreferenceValue value, bool afterUpdateLaunchCheck)
        {
            string shortcut = string.IsNullOrEmpty(value.Shortcut) ? "" : value.Shortcut;

            GlobalPrefUpdater.EnsureGlobalPreferenceUpdated(
                prefKey: prefKey,
                code: value.Code,
                hash: value.Hash,
                isComplete: 1,
                shortcut: shortcut);

            
            if (afterUpdateLaunchCheck)
                RetrieveNextChildPreference(prefKey);
                
        }

        /// <summary>
        /// Marks an owned section loaded, prints its completion message, pauses the calling thread
        /// for 200 ms and requests the next section. An unknown key throws from the dictionary
        /// indexer.
        /// </summary>
        public void NotifyOwnedPreferenceLoaded(string prefKey)
        {
            LoadingSection ls = _sections[prefKey];

            if (ls != null)
            {
                ls.IsLoaded = true;
                RaiseLoadingMessagePrinting("Caricamento " + ls.Name + " completato");
                Thread.Sleep(200);
                RetrieveNextPreference();
            }
        }

        /// <summary>
        /// Resets Done and the eight owned sections so that a later RetrieveNextPreference reloads
        /// them while the global image sections stay loaded; this method starts no request itself.
        /// </summary>
        public void ClearNotGlobalPreferences()
        {
            _done = false;
            _sections[PBX_KEY].IsLoaded = false ;
            _sections[PREFERENCES_KEY].IsLoaded = false ;
            _sections[CONTACTS_KEY].IsLoaded = false ;
            _sections[FAXES_KEY].IsLoaded = false ;
            _sections[ADDRESSBOOKS_KEY].IsLoaded = false ;
            _sections[CONFERENCES_KEY].IsLoaded = false ;
            _sections[FOLLOW_ME_KEY].IsLoaded = false;
            _sections[MANAGED_NUMBER_KEY].IsLoaded = false;
        }
        #endregion
  
        /// <summary>
        /// Marks every server preference with this key as Ready and counts, in the same pass, those
        /// still not Ready. Example: three entries where the first is already Ready and the second
        /// matches leave the third counted, so nothing happens. A count of zero, which includes an
        /// empty list, finishes the Preferences section.
        /// </summary>
        public void NotifyServerPreferenceReceived(string prefKey)
        {
            int notReady = 0;
            foreach (IPreference pref in _serverPreferences)
            {
                if (pref.Key == prefKey)
                {
                    pref.Status = "Ready";
                }

                if (pref.Status != "Ready")
                    notReady++;
            }

            if (notReady == 0)
            {
                _sections[PREFERENCES_KEY].IsLoaded = true;
                NotifyOwnedPreferenceLoaded(PREFERENCES_KEY);
            }
            
        }

        #endregion

        #region events
        /// <summary>
        /// Each Raise method checks for subscribers first; with none, the request is dropped and
        /// nothing here advances the load.
        /// </summary>
        protected void RaiseGlobalPreferenceRequested(string preferenceName, bool onlyHash)
        {
            if (GlobalPreferenceRequested != null)
            {
                GlobalPreferencesEventArgs e = new GlobalPreferencesEventArgs();
                e.PreferenceName = preferenceName;
                e.OnlyHash = onlyHash;

                GlobalPreferenceRequested(e);
            }
        }
        public event GlobalPreferenceEventHandler GlobalPreferenceRequested;

        protected void RaiseOwnedPreferenceRequested(string preferenceName)
        {
            if (OwnedPreferenceRequested != null)
            {
                OwnedPreferencesEventArgs e = new OwnedPreferencesEventArgs();
                e.PreferenceName = preferenceName;

                OwnedPreferenceRequested(e);
            }
        }
        public event OwnedPreferenceEventHandler OwnedPreferenceRequested;
                
        protected void RaisePreferencesLoadCompleted()
        {
            if (PreferencesLoaded != null)
            {
                EventArgs e = new EventArgs();

                PreferencesLoaded(this, e);
            }
        }
        public event EventHandler PreferencesLoaded;

        void RaiseRequestGlobalList(string prefKey)
        {
            if (GlobalPreferenceListRequested != null)
            {
                GlobalPreferencesEventArgs e = new GlobalPreferencesEventArgs();
                e.PreferenceName = prefKey;
                GlobalPreferenceListRequested(e);
            }
        }
        public event GlobalPreferenceEventHandler GlobalPreferenceListRequested;

        void RaiseLoadingMessagePrinting(string message)
        {
            if (LoadingMessagePrinting != null)
            {
                LoadingMessageEventArgs e = new LoadingMessageEventArgs();
                e.Message = message;
                LoadingMessagePrinting(e);

            }
        }

        public event LoadingMessageEventHandler LoadingMessagePrinting;

        void RaiseRequestGlobalValue(string prefKey, string prefValue)
        {
            if (GlobalPreferenceValueRequested != null)
            {
                GlobalPreferencesEventArgs e = new GlobalPreferencesEventArgs();
                e.PreferenceName = prefKey;
                e.PreferenceValue = prefValue;

                GlobalPreferenceValueRequested(e);
            }
        }
        public event GlobalPreferenceEventHandler GlobalPreferenceValueRequested;
        #endregion

        #region statics
        /// <summary>
        /// Builds a relative image path from the key and Code, or returns an empty string for any
        /// other key. A background code "b1.jpg" gives Images\Backgrounds\b1.jpg. An emoticon code
        /// needs at least three dash-separated parts, and fewer parts throw: "fam-7-name" gives
        /// Images\Emoticons\fam\007_name.png.
        /// </summary>
        public static string GetGlobalPrefFileName(JSONGlobalPreferenceValue currentPrefValue)
        {
            string fileName = "";
            string folder = "";
            string fileNamePart = "";

            switch (currentPrefValue.PreferenceKey)
            {
                case BACKGROUNDS_IMAGES_KEY:
                    folder = BACKGROUNDS_IMAGES_FOLDER;
                    fileNamePart = currentPrefValue.Code;
                    break;

                case EMOTICONS_IMAGES_KEY:
                    string[] codeFamAndKey = currentPrefValue.Code.Split(new char[] { '-' });
                    folder = EMOTICONS_IMAGES_FOLDER + "\\" + codeFamAndKey[0];

                    // Pads to three digits, so 7 becomes 007; a longer order is left as is, and
                    // any parts after the third are ignored.
                    string order = codeFamAndKey[1].PadLeft(3, '0');
                    fileNamePart = order + "_" + codeFamAndKey[2] + ".png";
                    break;

                case CONTACTS_IMAGES_KEY:
                    folder = CONTACTS_IMAGES_FOLDER;
                    fileNamePart = currentPrefValue.Code;
                    break;
            }

            if (!string.IsNullOrEmpty(folder))
            {
                string fileLocation = "Images\\" + folder + "\\";
                fileName = fileLocation + fileNamePart;
            }

            return fileName;
        }
        #endregion
    }
}
