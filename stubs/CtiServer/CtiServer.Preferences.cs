// CTI server stand-in, preferences part: the user's image, its client and CTI preference values kept per
// user, and the global preferences read from the "globals" folder beside the users file (one folder per
// key, one file per value; none when the folder is absent).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using BridaTix.Common;
using BridaTix.Common.Enums;
using BridaTix.Common.JSON;

namespace BridaTix.Stubs
{
    public partial class CtiServer
    {
        private void HandlePreference(CtiSession session, RequestType action, string frame)
        {
            CtiUser user = session.User;
            switch (action)
            {
                case RequestType.Preferences_get_image:
                    Send(session, ImageUpdate(user));
                    break;
                case RequestType.Preferences_set_image:
                    JSONContactImage image = Read<JSONPreferenceSetImageRequest>(frame).Body;
                    user.ImageHash = image.ImageHash;
                    user.ImageData = image.ImageData;
                    SendTo(new[] { user.Username }, s => ImageUpdate(user));
                    var to = _users.Where(u => Relation(u.Username, user.Username) == InvitationStatus.Confirmed).Select(u => u.Username);
                    SendTo(to, s => new JSONContactImageUpdatedNotificationResponse { Body = new JSONContactImage { ContactCTI = user.Username, ImageHash = user.ImageHash, ImageData = user.ImageData } });
                    break;
                case RequestType.Preferences_get_type:
                    Send(session, new JSONPreferenceTypeResponse { Body = Preference(user, Read<JSONPreferenceTypeRequest>(frame).Body.PreferenceKey) });
                    break;
                case RequestType.Preferences_get_values:
                    Send(session, new JSONPreferenceValuesResponse { Body = Preference(user, Read<JSONPreferenceValuesRequest>(frame).Body.PreferenceKey) });
                    break;
                case RequestType.Preferences_request:
                    Send(session, new JSONAllPreferenceValuesResponse { Body = user.CtiPreferences.Values.Concat(user.ClientPreferences.Values).ToList() });
                    break;
                case RequestType.Preferences_client_save:
                case RequestType.Preferences_cti_save:
                    ChangePreference(user, action, Read<JSONPreferenceClientSaveRequest>(frame).Body, (p, r) => p.Value = r.Value);
                    break;
                case RequestType.Preferences_client_add_values:
                case RequestType.Preferences_cti_add_values:
                    ChangePreference(user, action, Read<JSONPreferenceClientAddValuesRequest>(frame).Body,
                        (p, r) => p.Values.AddRange((r.Values ?? new List<string>()).Where(v => !p.Values.Contains(v)).Distinct().ToList()));
                    break;
                case RequestType.Preferences_client_remove_values:
                case RequestType.Preferences_cti_remove_values:
                    ChangePreference(user, action, Read<JSONPreferenceClientRemoveValuesRequest>(frame).Body,
                        (p, r) => p.Values.RemoveAll(v => (r.Values ?? new List<string>()).Contains(v)));
                    break;
                case RequestType.Preferences_client_delete:
                case RequestType.Preferences_cti_delete:
                    ChangePreference(user, action, Read<JSONPreferenceClientRemoveValuesRequest>(frame).Body, null);
                    break;
                case RequestType.Preferences_type_change:
                    JSONPreferenceChange change = Read<JSONPreferenceChangeTypeRequest>(frame).Body;
                    JSONPreferenceValues preference;
                    if (!user.CtiPreferences.TryGetValue(change.PreferenceKey, out preference)
                        && !user.ClientPreferences.TryGetValue(change.PreferenceKey, out preference))
                    {
                        preference = user.CtiPreferences[change.PreferenceKey] = new JSONPreferenceValues { PreferenceKey = change.PreferenceKey };
                    }
                    preference.PreferenceType = change.ToType;
                    SendTo(new[] { user.Username }, s => new JSONPreferenceTypeChangedResponse { Body = change });
                    break;
                case RequestType.Preferences_global_get_hash:
                    string key = Read<JSONGlobalPreferenceGetHashRequest>(frame).Body.PreferenceKey;
                    Send(session, new JSONGlobalPreferenceHashResponse { Body = new JSONGlobalPreference { PreferenceKey = key, Hash = GlobalHash(key), Values = null } });
                    break;
                case RequestType.Preferences_global_request:
                    JSONGlobalPreferenceBase list = Read<JSONGlobalPreferenceGetListRequest>(frame).Body;
                    Send(session, new JSONGlobalPreferenceListResponse
                    {
                        Body = new JSONGlobalPreference
                        {
                            PreferenceKey = list.PreferenceKey,
                            Hash = GlobalHash(list.PreferenceKey),
                            Values = GlobalFiles(list.PreferenceKey).Select(f => GlobalValue(list.PreferenceKey, f, list.RetrieveData == "1")).ToList(),
                        },
                    });
                    break;
                case RequestType.Preferences_global_get_value:
                    JSONGlobalPreferenceBase request = Read<JSONGlobalPreferenceGetValueRequest>(frame).Body;
                    string file = GlobalFiles(request.PreferenceKey).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == request.Code);
                    Send(session, new JSONGlobalPreferenceValueResponse
                    {
                        Body = file == null ? new JSONGlobalPreferenceValue { PreferenceKey = request.PreferenceKey, Code = request.Code }
                            : GlobalValue(request.PreferenceKey, file, request.RetrieveData == "1"),
                    });
                    break;
            }
        }

        private JSONPreferenceImageUpdateResponse ImageUpdate(CtiUser user)
        {
            return new JSONPreferenceImageUpdateResponse { Body = new JSONContactImage { ContactCTI = user.Username, ImageHash = user.ImageHash, ImageData = user.ImageData } };
        }

        /// <summary>
        /// The user's CTI preference of that key, else its client one, else an empty one.
        /// </summary>
        private static JSONPreferenceValues Preference(CtiUser user, string key)
        {
            JSONPreferenceValues preference;
            return user.CtiPreferences.TryGetValue(key, out preference) || user.ClientPreferences.TryGetValue(key, out preference)
                ? preference : new JSONPreferenceValues { PreferenceKey = key };
        }

        /// <summary>
        /// Applies a change to the client or CTI preference the action names (a null change deletes
        /// it) and confirms it to every session of the user with the reply action that follows.
        /// </summary>
        private void ChangePreference(CtiUser user, RequestType action, JSONPreferenceValues request, Action<JSONPreferenceValues, JSONPreferenceValues> change)
        {
            Dictionary<string, JSONPreferenceValues> preferences = action.ToString().StartsWith("Preferences_cti") ? user.CtiPreferences : user.ClientPreferences;
            JSONPreferenceValues preference;
            if (!preferences.TryGetValue(request.PreferenceKey, out preference))
            {
                preference = new JSONPreferenceValues { PreferenceKey = request.PreferenceKey, PreferenceType = request.PreferenceType };
            }
            if (change == null)
            {
                preferences.Remove(request.PreferenceKey);
            }
            else
            {
                change(preference, request);
                preferences[request.PreferenceKey] = preference;
            }
            var reply = (JSONRequest<JSONPreferenceValues>)Activator.CreateInstance(Replies[action + 1]);
            reply.Body = preference;
            SendTo(new[] { user.Username }, s => reply);
        }

        private static readonly Dictionary<RequestType, Type> Replies = new Dictionary<RequestType, Type>
        {
            { RequestType.Preferences_client_saved, typeof(JSONPreferenceClientSavedResponse) },
            { RequestType.Preferences_client_added_values, typeof(JSONPreferenceClientAddedValuesResponse) },
            { RequestType.Preferences_client_deleted, typeof(JSONPreferenceClientDeletedResponse) },
            { RequestType.Preferences_client_removed_values, typeof(JSONPreferenceClientRemovedValuesResponse) },
            { RequestType.Preferences_cti_saved, typeof(JSONPreferenceCTISavedResponse) },
            { RequestType.Preferences_cti_added_values, typeof(JSONPreferenceCTIAddedValuesResponse) },
            { RequestType.Preferences_cti_deleted, typeof(JSONPreferenceCTIDeletedResponse) },
            { RequestType.Preferences_cti_removed_values, typeof(JSONPreferenceCTIRemovedValuesResponse) },
        };

        private string[] GlobalFiles(string key)
        {
            string folder = Path.Combine(_folder, "globals", Path.GetFileName(key ?? ""));
            return Directory.Exists(folder) ? Directory.GetFiles(folder).OrderBy(f => f).ToArray() : new string[0];
        }

        private static string Md5(byte[] data)
        {
            using (var md5 = MD5.Create())
            {
                return string.Concat(md5.ComputeHash(data).Select(b => b.ToString("x2")));
            }
        }

        /// <summary>
        /// A key's hash changes when any of its values does.
        /// </summary>
        private string GlobalHash(string key)
        {
            return Md5(System.Text.Encoding.UTF8.GetBytes(string.Join(",", GlobalFiles(key).Select(f => Path.GetFileName(f) + ":" + Md5(File.ReadAllBytes(f))))));
        }

        private static JSONGlobalPreferenceValue GlobalValue(string key, string file, bool withData)
        {
            byte[] data = File.ReadAllBytes(file);
            return new JSONGlobalPreferenceValue
            {
                PreferenceKey = key,
                Code = Path.GetFileNameWithoutExtension(file),
                Hash = Md5(data),
                DocumentData = withData ? Convert.ToBase64String(data) : null,
            };
        }
    }
}
