/*
 * Describes a user of the client: CTI user id, names, image hash, phone and chat status, PBX id
 * and extension, client token, and flags for server presence and RememberMe.
 */
using BridaTix.Common.Resources;

namespace BridaTix.Common
{
    public interface IBridaTixUser
    {
        
        string CTIUserID { get; set; }
        string FullName { get; set; }
        string ImageHash { get; set; }
        UserPhoneStatusFinal PhoneStatus { get; set; }
        UserChatStatus ChatStatus { get; set; }
        string PbxID { get; set; }
        
        /// <summary>
        /// Get-only, like the two icon paths.
        /// </summary>
        bool IsPBX { get;  }
            
        string ClientToken { get; set; }
        string ExtNum { get; set; }

        string FirstName { get; set; }

        string LastName { get; set; }

        string UserIconFullPath { get; }

        string CustomIconFullPath { get; }

        bool ServerOnline { get; set; }

        bool RememberMe { get; set; }
    }
}
