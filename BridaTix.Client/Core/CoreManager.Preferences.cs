using System;
using System.Linq;
using BridaTix.Client;
using BridaTix.Client.ViewModels;
using BridaTix.Common.JSON;
using BridaTix.Common.ViewModels;

namespace BridaTix.Core
{
    /// <summary>
    /// Preferences chosen by the user: the preferred fax and managed numbers (offered from the web API's
    /// lists, saved as the server preferences PreferencesViewModel reads), the chat background (kept in the
    /// local store) and the user's picture taken from the default contact images.
    /// </summary>
    public partial class CoreManager
    {
        public const string CHAT_BACKGROUND_KEY = "chat_background";

        /// <summary>
        /// The answer raises FaxNumbersListed, for FaxNumberSelectionWindow.
        /// </summary>
        public void RequestFaxNumbers()
        {
            _api.GetFaxNumbers();
        }

        /// <summary>
        /// The answer raises ManagedNumbersListed, for ManagedNumberSelectionWindow.
        /// </summary>
        public void RequestManagedNumbers()
        {
            _api.GetNumbersList();
        }

        private void OnFaxNumbersReceived(JSONAPIFaxToMailGetNumbersResponse response)
        {
            var args = new FaxNumbersListEventArgs { FaxNumbers = response.Body.Numbers.Select(n => new FaxNumbersViewModel { Number = n.Number }).ToList() };
            _preferences.AvailableFaxNumbers.Clear();
            foreach (FaxNumbersViewModel n in args.FaxNumbers)
                _preferences.AvailableFaxNumbers.Add(n.Number);
            FaxNumbersListed?.Invoke(this, args);
        }

        private void OnManagedNumbersReceived(JSONAPINumbersGetListResponse response)
        {
            var args = new ManagedNumbersListEventArgs { Numbers = response.Body.Numbers.ToList() };
            _preferences.AvailableManagedNumbers.Clear();
            foreach (string n in args.Numbers)
                _preferences.AvailableManagedNumbers.Add(n);
            ManagedNumbersListed?.Invoke(this, args);
        }

        /// <summary>
        /// The image name chosen in the preferences window; the window shows it through
        /// PreferencesViewModel.ChatBackgroundImage.
        /// </summary>
        public string ChatBackgroundImage
        {
            get { return LocalStore.GetLocalPreference(OSUser, CHAT_BACKGROUND_KEY).PrefValue; }
            set { LocalStore.SaveLocalPreference(OSUser, CHAT_BACKGROUND_KEY, value); }
        }

        /// <summary>
        /// The chosen default contact image becomes the user's own picture (hashes computed by the caller,
        /// ImageData.CalculateHashes).
        /// </summary>
        public void SetUserImage(ImageData image)
        {
            _connection.SendPreferenceImageSetRequest(image.HashData, image.Base64Data);
        }
    }
}
