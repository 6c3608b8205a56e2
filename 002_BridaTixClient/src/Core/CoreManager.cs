using System.Collections.Generic;
using BridaTix.Common;
using BridaTix.Common.Enums;
using BridaTix.Common.ViewModels;
using BridaTix.LocalStore;

namespace BridaTix.Core
{
    /// <summary>
    /// Placeholder until the client's start is written: only the members the windows,
    /// NetworkMonitor and CallList call, with empty bodies.
    /// </summary>
    public class CoreManager
    {
        public string PreferredFaxNumber { get; set; }

        public string PreferredManagedNumber { get; set; }

        public IEnumerable<UserViewModel> Contacts { get; }

        public IEnumerable<UserViewModel> BlackListed { get; }

        public IBridaTixUser ConnectedUser { get; }

        public Repository CoLocalStore { get; }

        public void SendExtensionSelectionRequest(string pbxID, string extNum, bool forAllClients)
        {
        }

        public void SendContactInvitationAgreement(string contactCTI, InvitationStatus status)
        {
        }

        public void SendContactBlacklistRequest(string contactCTI)
        {
        }

        public void SendContactUnblackListRequest(string contactCTI)
        {
        }

        public void Ping(string pingData)
        {
        }

        public void Reconnect()
        {
        }
    }
}
