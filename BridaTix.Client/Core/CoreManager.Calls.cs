/*
 * StartCall makes a call id and adds a CallViewModel in the Started state to Calls before it sends
 * the new-call request to the PBX. UpdateCall is fed with every Vpbx_call_* update and finds the
 * call whose CallID equals the update's AccountCode, creating one for an unknown code. It merges
 * in the fields the update carries and sets the status from the command. A hangup removes the
 * call. Hang up, park, unpark and transfer only send requests built from the call's MAC address,
 * channels and parking fields. StartCall never sets these fields; only UpdateCall fills them, so
 * they depend on the PBX updates received before.
 */
using System;
using System.Linq;
using BridaTix.Client.ViewModels;
using BridaTix.Common;
using BridaTix.Common.Enums;
using BridaTix.Common.JSON;
using BridaTix.Common.Types;
using BridaTix.Common.ViewModels;

namespace BridaTix.Core
{
    /// <summary>
    /// Calls and call control: DialPad, CallControl and contact rows ask for them, the PBX answers with the
    /// Vpbx_call_* updates that keep each CallViewModel current.
    /// </summary>
    public partial class CoreManager
    {
        /// <summary>
        /// The calls in progress; a hangup update removes its call.
        /// </summary>
        private readonly MTObservableCollection<CallViewModel> _calls = new MTObservableCollection<CallViewModel>();

        public MTObservableCollection<CallViewModel> Calls { get { return _calls; } }

        /// <summary>
        /// DialPad puts the callee in call.Recipient, contact and history rows in recipient.
        /// </summary>
        public CallViewModel StartCall(CallViewModel call, UserViewModel recipient)
        {
            // A non-null call supplies its Recipient; otherwise recipient is used, and whichever
            // is chosen must not be null, since its ExtNum is read next.
            UserViewModel callee = call != null ? call.Recipient : recipient;
            // An extension number makes the call internal and dials the extension; without one the
            // phone number is dialled as an outgoing call.
            bool internalCall = !string.IsNullOrEmpty(callee.ExtNum);
            string called = internalCall ? callee.ExtNum : callee.PhoneNumber;
            string caller = ConnectedUser.ExtNum;
            // The id joins the caller's extension, the call type's string value and the current
            // time with hyphens; UpdateCall later matches it against each update's AccountCode.
            string callID = caller + "-" + StringEnum.GetStringValue(internalCall ? CallType.Internal : CallType.Outcoming) + "-" + DateUtility.DateFormatNumbers(DateTime.Now);

            // A new view model is made even when a call was passed in, so callers must use the
            // returned object, which is the one tracked in Calls.
            call = new CallViewModel(callID) { Recipient = callee, StartDate = DateTime.Now, CallSettings = Home, ExtNum = caller, IdPbx = ConnectedUser.PbxID };
            call.Status = CallStatus.Started;
            _calls.Add(call);
            // The call is added to Calls before the request goes out, so an update arriving at
            // once finds it instead of creating a second one.
            _connection.SendVpbxCallNewCallRequest(caller, called, callID);
            return call;
        }

        public void HangUpCall(CallViewModel call)
        {
            // MacAddress and MyChannel come only from UpdateCall, so a call that has had no PBX
            // update yet has none to send.
            _connection.SendVpbxCallHangUpRequest(call.MacAddress, call.MyChannel);
        }

        public void ParkCall(CallViewModel call)
        {
            _connection.SendVpbxCallParkRequest(call.IdPbx, call.ExtNum, call.MacAddress, call.MyChannel, call.RemoteChannel, call.CallID);
        }

        public void UnParkCall(CallViewModel call)
        {
            // ParkExtension and ParkingAccountCode are filled by the parked update's fields.
            _connection.SendVpbxCallUnParkRequest(call.MacAddress, call.ParkExtension, call.ParkingAccountCode);
        }

        /// <summary>
        /// CallControl names the type ("attended", "blind", or "" for follow-me); a call dropped on a contact
        /// carries none and is attended when Ctrl was held. The direction is the event's calling mode.
        /// </summary>
        public void TransferCall(CallViewModel call, string number, string transferType, bool activeCtrl, string transferDirection)
        {
            // An empty type is chosen from the Ctrl key: held gives "attended", not held gives
            // "blind".
            if (string.IsNullOrEmpty(transferType))
                transferType = activeCtrl ? "attended" : "blind";
            _connection.SendVpbxCallTransferRequest(call.IdPbx, call.MacAddress, call.MyChannel, call.RemoteChannel, call.CallerID, call.CalledID,
                StringEnum.GetStringValue(call.CallType), call.DirectionFrom, call.DirectionTo, call.ExtensionFrom, call.ExtensionTo, transferDirection, number, transferType);
        }

        private void UpdateCall(RequestType command, JSONCall update)
        {
            CallViewModel call = _calls.FirstOrDefault(c => c.CallID == update.AccountCode);
            // An unknown account code, such as a call started elsewhere, gets a new call named and
            // numbered after the caller id.
            if (call == null)
            {
                call = new CallViewModel(update.AccountCode) { StartDate = DateTime.Now, CallSettings = Home };
                call.Recipient = new UserViewModel { FullName = update.CallerID, PhoneNumber = update.CallerID };
                _calls.Add(call);
            }
            // Each field is overwritten only when the update carries it, so e.g. a hangup without
            // channels keeps the channels of earlier updates.
            call.IdPbx = update.IdPbx ?? call.IdPbx;
            call.ExtNum = update.ExtensionNumber ?? call.ExtNum;
            call.MacAddress = update.MacAddress ?? call.MacAddress;
            call.MyChannel = update.MyChannel ?? call.MyChannel;
            call.RemoteChannel = update.RemoteChannel ?? call.RemoteChannel;
            call.CallerID = update.CallerID ?? call.CallerID;
            call.CalledID = update.CalledID ?? call.CalledID;
            call.DirectionFrom = update.DirectionFrom ?? call.DirectionFrom;
            call.DirectionTo = update.DirectionTo ?? call.DirectionTo;
            call.ExtensionFrom = update.ExtensionFrom ?? call.ExtensionFrom;
            call.ExtensionTo = update.ExtensionTo ?? call.ExtensionTo;
            call.ParkExtension = update.ParkExtension ?? call.ParkExtension;
            call.ParkingAccountCode = update.ParkingAccountCode ?? call.ParkingAccountCode;
            // Only a reminder update sets the flag; any other update clears it, and a reminder
            // leaves the status unchanged, as the switch has no case for it.
            call.ParkingReminder = command == RequestType.Vpbx_call_reminder;

            switch (command)
            {
                case RequestType.Vpbx_call_ringing:
                    call.Status = CallStatus.Ringing;
                    break;
                case RequestType.Vpbx_call_answered:
                case RequestType.Vpbx_call_unholded:
                case RequestType.Vpbx_call_unparked:
                    call.Status = CallStatus.Ongoing;
                    break;
                case RequestType.Vpbx_call_holded:
                    call.Status = CallStatus.Hold;
                    break;
                case RequestType.Vpbx_call_parked:
                    call.Status = CallStatus.Parked;
                    break;
                case RequestType.Vpbx_call_transfered:
                    // transfered="0": the PBX could not hand the call on, which stays as it was.
                    if (update.Transfered != "0")
                        call.Status = CallStatus.Transferred;
                    break;
                case RequestType.Vpbx_call_hangedup:
                    call.Status = CallStatus.Down;
                    // The status is set to Down before removal, so code still holding the view
                    // model sees the call as ended.
                    _calls.Remove(call);
                    break;
            }
        }
    }
}
