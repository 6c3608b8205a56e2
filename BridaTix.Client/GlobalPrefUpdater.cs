using System.Collections.Generic;
using BridaTix.Common.ViewModels;
using BridaTix.LocalStore;

namespace BridaTix.Client
{
    /// <summary>
    /// The data loader's access to the preferences kept in the local store.
    /// </summary>
    public static class GlobalPrefUpdater
    {
        private static Repository _repository;

        public static void AssignRepository(Repository repository)
        {
            _repository = repository;
        }

        public static List<IPreference> GetServerPreferences()
        {
            return _repository.GetServerPreferences();
        }

        public static GlobalPreferenceViewModel GetGlobalPreference(string prefKey, bool isChild, bool onlyNotChecked, string prefValue = "")
        {
            return _repository.GetGlobalPreference(prefKey, isChild, onlyNotChecked, prefValue);
        }

        /// <summary>
        /// Stores one global preference row: the group row when code is empty, else the value
        /// code of the group, checked when isComplete is 1.
        /// </summary>
        public static void EnsureGlobalPreferenceUpdated(string prefKey, string code, string hash, int isComplete, string shortcut)
        {
            _repository.EnsureGlobalPreferenceUpdated(prefKey, code, hash, isComplete, shortcut);
        }
    }
}
