using System;
using BridaTix.Client.ViewModels;
using BridaTix.Common;
using BridaTix.Common.JSON;

namespace BridaTix.Core
{
    /// <summary>
    /// Home panel: call forwarding (of a number and of the PBX extension), follow-me, twin, voicemail, call
    /// waiting and SMS (the extension's mobile number), each read and written through the web API for the
    /// connected user's extension.
    /// </summary>
    public partial class CoreManager
    {
        private readonly HomeViewModel _home = new HomeViewModel();

        /// <summary>
        /// The home panel's state; every call's CallSettings, so follow-me transfer finds its number.
        /// </summary>
        public HomeViewModel Home { get { return _home; } }

        public CallPbxForwardingFields GetPbxCallForwarding()
        {
            return _api.GetPbxExtCallForwarding(ConnectedUser.PbxID, ConnectedUser.ExtNum);
        }

        public bool SavePbxCallForwarding(CallPbxForwardingFields fields)
        {
            fields.IdPbx = Convert.ToInt32(ConnectedUser.PbxID);
            fields.ExtNum = Convert.ToInt32(ConnectedUser.ExtNum);
            return _api.SetCallForwarding4Pbx(fields) == 1;
        }

        public CallNumberForwardingFields GetNumberCallForwarding(string number)
        {
            return _api.GetCallForwarding4Number(number);
        }

        public bool SaveNumberCallForwarding(CallNumberForwardingFields fields)
        {
            return _api.SetCallForwarding4Number(fields) == 1;
        }

        /// <summary>
        /// The home panel's call-forwarding button: forwards the extension and the managed number to the
        /// follow-me number unconditionally, or stops forwarding them. Returns whether forwarding is on.
        /// </summary>
        public bool ToggleCallForwarding()
        {
            CallPbxForwardingFields extension = GetPbxCallForwarding() ?? new CallPbxForwardingFields();
            bool forward = extension.Unconditional == 0;
            extension.Unconditional = forward ? 1 : 0;
            extension.UnconditionalNum = forward ? _home.FollowMeNum : "";
            SavePbxCallForwarding(extension);

            string managed = _preferences.Values.ContainsKey(PreferencesViewModel.PREFERRED_MANAGED_NUMBER_KEY) ? _preferences.PreferredManagedNumber : null;
            if (!string.IsNullOrEmpty(managed))
            {
                CallNumberForwardingFields number = GetNumberCallForwarding(managed) ?? new CallNumberForwardingFields();
                number.Number = managed;
                number.Unconditional = extension.Unconditional;
                number.UnconditionalNum = extension.UnconditionalNum;
                SaveNumberCallForwarding(number);
            }
            return forward;
        }

        public CallPbxForwardingFields GetFollowMe()
        {
            CallPbxForwardingFields followMe = _api.GetPbxExtCfFollowMe(ConnectedUser.PbxID, ConnectedUser.ExtNum);
            if (followMe != null)
                _home.FollowMeNum = followMe.FollowMeNum;
            return followMe;
        }

        /// <summary>
        /// An empty number switches follow-me off.
        /// </summary>
        public bool SaveFollowMe(string number)
        {
            var fields = new CallPbxForwardingFields { IdPbx = Convert.ToInt32(ConnectedUser.PbxID), ExtNum = Convert.ToInt32(ConnectedUser.ExtNum), FollowMe = string.IsNullOrEmpty(number) ? 0 : 1, FollowMeNum = number };
            if (_api.SetPbxExtCfFollowMe(fields) != 1)
                return false;
            _home.FollowMeNum = number;
            LocalStore.SaveFollowMeNumber(OSUser, number);
            return true;
        }

        /// <summary>
        /// Twin, call waiting and the SMS (mobile) number; the twin and call-waiting flags go to Home.
        /// </summary>
        public JSONAPIPbxExtGetData GetExtensionData()
        {
            JSONAPIPbxExtGetData data = _api.GetPbxExtData(ConnectedUser.PbxID, ConnectedUser.ExtNum);
            if (data != null)
            {
                _home.TwinIsActive = data.Twin == "1";
                _home.CallWaitingIsActive = data.CallWaiting == "1";
            }
            return data;
        }

        /// <summary>
        /// The twin rings the mobile number with the extension.
        /// </summary>
        public bool SaveTwin(string mobile, bool active)
        {
            return SaveExtensionData(new JSONAPIPbxExtGetData { Mobile = mobile, Twin = active ? "1" : "0" });
        }

        public bool SaveCallWaiting(bool active)
        {
            return SaveExtensionData(new JSONAPIPbxExtGetData { CallWaiting = active ? "1" : "0" });
        }

        private bool SaveExtensionData(JSONAPIPbxExtGetData data)
        {
            data.IDPbx = ConnectedUser.PbxID;
            data.ExtNum = ConnectedUser.ExtNum;
            if (_api.SetPbxExtData(data) != 1)
                return false;
            GetExtensionData();
            return true;
        }

        public JSONAPIVoiceMailData GetVoiceMail()
        {
            return _api.GetPbxExtVoiceMailData(ConnectedUser.PbxID, ConnectedUser.ExtNum);
        }

        public bool SaveVoiceMail(string password, string email)
        {
            var data = new JSONAPIVoiceMailData { IdPbx = ConnectedUser.PbxID, IdExt = ConnectedUser.ExtNum, VmPassword = password, Email = email };
            return _api.SetPbxExtVoiceMailData(data) == 1;
        }
    }
}
