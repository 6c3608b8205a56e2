// CTI server stand-in, PBX part: extensions, calls between numbers (a listed user's extension or any
// other number), which ring and are answered after AnswerDelay, hang-up, park, unpark and transfer, each
// sent to the parties as the call events a PBX sends, and phone-status updates to monitoring sessions.
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using BridaTix.Common;
using BridaTix.Common.Enums;
using BridaTix.Common.JSON;

namespace BridaTix.Stubs
{
    public class CtiLeg
    {
        public string Number;
        public string Channel;
        public string UniqueId;
    }

    public class CtiCall
    {
        public string AccountCode;
        public string Type;
        public CtiLeg Caller;
        public CtiLeg Called;
        /// <summary>The leg whose phone rings until it answers; null once answered.</summary>
        public CtiLeg Ringing;
        public string ParkExtension;
        public string ParkingAccountCode;
        public Timer AnswerTimer;
        public System.DateTime Started = System.DateTime.Now;
        public System.DateTime? AnsweredAt;

        public IEnumerable<CtiLeg> Legs => new[] { Caller, Called };

        public bool Parked => ParkExtension != null;

        public CtiLeg Other(CtiLeg leg) => leg == Caller ? Called : Caller;

        public void Replace(CtiLeg leg, CtiLeg by)
        {
            if (leg == Caller) Caller = by; else Called = by;
        }
    }

    public partial class CtiServer
    {
        /// <summary>
        /// Raised for each finished call (caller, called, start, seconds talked, busy), as the PBX
        /// writes its call record; the program hands it on to the web-API stand-in's call history.
        /// </summary>
        public System.Action<string, string, System.DateTime, int, bool> CallEnded;

        private readonly List<CtiCall> _calls = new List<CtiCall>();
        private readonly Dictionary<string, UserPhoneStatus> _phoneStatus = new Dictionary<string, UserPhoneStatus>();

        private CtiUser Owner(string number)
        {
            return _users.FirstOrDefault(u => u.Extension == number) ?? _users.FirstOrDefault(u => (u.Extensions ?? new List<string>()).Contains(number));
        }

        private bool Busy(string number)
        {
            return _calls.Any(c => c.Legs.Any(l => l.Number == number));
        }

        private CtiLeg NewLeg(string number)
        {
            string id = NextId("");
            return new CtiLeg { Number = number, Channel = "SIP/" + number + "-" + id, UniqueId = "1000." + id };
        }

        private CtiCall FindCall(string channel, out CtiLeg leg)
        {
            leg = null;
            foreach (CtiCall call in _calls)
            {
                leg = call.Legs.FirstOrDefault(l => l.Channel == channel);
                if (leg != null)
                {
                    return call;
                }
            }
            return null;
        }

        /// <summary>
        /// The call as the owner of one leg sees it.
        /// </summary>
        private JSONCall CallFor(CtiCall call, CtiLeg mine, CallStatus status)
        {
            CtiUser owner = Owner(mine.Number);
            CtiLeg remote = call.Other(mine);
            return new JSONCall
            {
                IdPbx = owner?.Pbx,
                ExtensionNumber = mine.Number,
                MacAddress = owner?.Mac,
                AccountCode = call.AccountCode,
                MyUniqueId = mine.UniqueId,
                RemoteUniqueId = remote.UniqueId,
                MyChannel = mine.Channel,
                RemoteChannel = remote.Channel,
                CallerID = call.Caller.Number,
                CalledID = call.Called.Number,
                Type = call.Type,
                ExtensionFrom = call.Caller.Number,
                ExtensionTo = call.Called.Number,
                ParkExtension = call.ParkExtension,
                ParkingAccountCode = call.ParkingAccountCode,
                Status = ((int)status).ToString(),
            };
        }

        private CallStatus StatusOf(CtiCall call, CtiLeg leg)
        {
            if (call.Parked) return CallStatus.Parked;
            if (call.Ringing == null) return CallStatus.Ongoing;
            return call.Ringing == leg ? CallStatus.RingingIn : CallStatus.RingingOut;
        }

        /// <summary>
        /// Sends one call event to the owner of a leg, if the number is a listed user's.
        /// </summary>
        private void SendCall(CtiCall call, CtiLeg leg, JSONRequest<JSONCall> message, CallStatus status)
        {
            CtiUser owner = Owner(leg.Number);
            if (owner != null)
            {
                message.Body = CallFor(call, leg, status);
                SendTo(new[] { owner.Username }, s => message);
            }
        }

        #region Extensions and monitoring

        private List<string> Extensions(CtiUser user)
        {
            return user.Extensions ?? new List<string> { user.Extension };
        }

        private void AvailableExtensions(CtiSession session)
        {
            var reply = new JSONAvailableExtensionsResponse();
            reply.Body = Extensions(session.User).Select(e => new JSONExtension { PbxID = session.User.Pbx, ExtNum = e }).ToList();
            Send(session, reply);
        }

        /// <summary>
        /// Moves the user to another of its extensions while it is in no call.
        /// </summary>
        private void SelectExtension(CtiSession session, JSONExtensionSelectionRequest request)
        {
            CtiUser user = session.User;
            if (Extensions(user).Contains(request.Body.ExtNum) && !Busy(user.Extension))
            {
                user.Extension = request.Body.ExtNum;
            }
            var selected = new JSONExtensionSelectedResponse();
            selected.Body = new JSONExtension { PbxID = user.Pbx, ExtNum = user.Extension };
            if (request.ForAllClients == "1")
            {
                SendTo(new[] { user.Username }, s => selected);
            }
            else
            {
                Send(session, selected);
            }
            PushPhoneStatus();
        }

        private UserPhoneStatus PhoneStatus(CtiUser user)
        {
            CtiCall call = _calls.FirstOrDefault(c => c.Legs.Any(l => l.Number == user.Extension));
            if (call == null) return UserPhoneStatus.Idle;
            CtiLeg leg = call.Legs.First(l => l.Number == user.Extension);
            if (call.Parked) return UserPhoneStatus.On_Hold;
            return call.Ringing == leg ? UserPhoneStatus.Ringing : UserPhoneStatus.In_Use;
        }

        private JSONVPbxUpdate Update(CtiUser user)
        {
            return new JSONVPbxUpdate { ContactCTI = user.Username, Line = "0", Status = ((int)PhoneStatus(user)).ToString() };
        }

        private void StartMonitoring(CtiSession session)
        {
            session.Monitoring = true;
            Send(session, new JSONVPbxMonitorStartedResponse { Body = _users.Select(Update).ToList() });
        }

        /// <summary>
        /// Sends the monitoring sessions every phone status that changed since the last push.
        /// </summary>
        private void PushPhoneStatus()
        {
            foreach (CtiUser user in _users)
            {
                UserPhoneStatus status = PhoneStatus(user), before;
                if (_phoneStatus.TryGetValue(user.Username, out before) ? before == status : status == UserPhoneStatus.Idle)
                {
                    continue;
                }
                _phoneStatus[user.Username] = status;
                foreach (CtiSession session in _sessions.Where(s => s.Monitoring).ToList())
                {
                    Send(session, new JSONVPbxMonitorUpdateResponse { Body = Update(user) });
                }
            }
        }

        private void CallsStatus(CtiSession session, JSONCallsStatus request)
        {
            var reply = new JSONCallsStatusListResponse();
            reply.Body.RequestIdentifier = request.RequestIdentifier;
            reply.Body.PbxID = session.User.Pbx;
            reply.Body.ExtNum = session.User.Extension;
            foreach (CtiCall call in _calls)
            {
                foreach (CtiLeg leg in call.Legs.Where(l => l.Number == session.User.Extension))
                {
                    reply.Body.CallsList.Add(CallFor(call, leg, StatusOf(call, leg)));
                }
            }
            Send(session, reply);
        }

        #endregion

        #region Calls

        /// <summary>
        /// Calls number2 from number1 (default: the user's extension): both are told it rings, and
        /// the called phone answers after AnswerDelay. A busy number ends the call at once.
        /// </summary>
        private void NewCall(CtiSession session, JSONNewCall request)
        {
            string from = string.IsNullOrEmpty(request.CallerNumber) ? session.User.Extension : request.CallerNumber;
            string to = request.CalledNumber;
            string type = Owner(to) != null ? "X" : "O";
            var call = new CtiCall
            {
                AccountCode = string.IsNullOrEmpty(request.CallID) ? NextId("") + "-" + type + "-" + from : request.CallID,
                Type = type,
                Caller = NewLeg(from),
                Called = NewLeg(to),
            };
            if (string.IsNullOrEmpty(to) || to == from || Busy(from) || Busy(to))
            {
                var busy = new JSONCallHangedUpResponse();
                busy.Body = CallFor(call, call.Caller, CallStatus.Cancelled);
                Send(session, busy);
                CallEnded?.Invoke(from, to, call.Started, 0, true);
                return;
            }
            call.Ringing = call.Called;
            _calls.Add(call);
            SendCall(call, call.Caller, new JSONCallRingingResponse(), CallStatus.RingingOut);
            SendCall(call, call.Called, new JSONCallRingingResponse(), CallStatus.RingingIn);
            ScheduleAnswer(call);
            PushPhoneStatus();
        }

        private void ScheduleAnswer(CtiCall call)
        {
            call.AnswerTimer = new Timer(_ =>
            {
                lock (_sync)
                {
                    if (_calls.Contains(call) && call.Ringing != null)
                    {
                        call.Ringing = null;
                        call.AnsweredAt = System.DateTime.Now;
                        foreach (CtiLeg leg in call.Legs)
                        {
                            SendCall(call, leg, new JSONCallAnsweredResponse(), CallStatus.Ongoing);
                        }
                        PushPhoneStatus();
                    }
                }
            }, null, AnswerDelay, Timeout.Infinite);
        }

        private void HangUp(JSONCallHangUp request)
        {
            CtiLeg leg;
            CtiCall call = FindCall(request.Channel, out leg);
            if (call == null)
            {
                return;
            }
            _calls.Remove(call);
            CallStatus status = call.Ringing != null ? CallStatus.Cancelled : CallStatus.None;
            CallEnded?.Invoke(call.Caller.Number, call.Called.Number, call.Started,
                call.AnsweredAt == null ? 0 : (int)(System.DateTime.Now - call.AnsweredAt.Value).TotalSeconds, false);
            foreach (CtiLeg each in call.Legs)
            {
                SendCall(call, each, new JSONCallHangedUpResponse(), status);
            }
            PushPhoneStatus();
        }

        /// <summary>
        /// Parks the remote party of an answered call on the first free park extension (701...): the
        /// parker's phone is free, the parked party waits on hold.
        /// </summary>
        private void Park(CtiSession session, JSONCallPark request)
        {
            CtiLeg mine;
            CtiCall call = FindCall(request.MyChannel, out mine);
            if (call == null || call.Parked)
            {
                return;
            }
            call.Ringing = null;
            int slot = 701;
            while (_calls.Any(c => c.ParkExtension == slot.ToString())) slot++;
            call.ParkExtension = slot.ToString();
            call.ParkingAccountCode = NextId("P");
            SendCall(call, mine, new JSONCallParkedResponse(), CallStatus.Parked);
            CtiLeg parked = call.Other(mine);
            call.Replace(mine, new CtiLeg { Number = call.ParkExtension, Channel = "Parked/" + call.ParkExtension, UniqueId = mine.UniqueId });
            SendCall(call, parked, new JSONCallHoldedResponse(), CallStatus.Parked);
            PushPhoneStatus();
        }

        /// <summary>
        /// Takes a parked call back to the unparking user's extension.
        /// </summary>
        private void UnPark(CtiSession session, JSONCallUnPark request)
        {
            CtiCall call = _calls.FirstOrDefault(c => c.ParkExtension == request.ParkExtension
                && (string.IsNullOrEmpty(request.ParkingAccountCode) || c.ParkingAccountCode == request.ParkingAccountCode));
            if (call == null || Busy(session.User.Extension))
            {
                return;
            }
            CtiLeg slot = call.Legs.First(l => l.Number == call.ParkExtension);
            var leg = NewLeg(session.User.Extension);
            call.Replace(slot, leg);
            call.ParkExtension = null;
            call.ParkingAccountCode = null;
            SendCall(call, leg, new JSONCallUnParkedResponse(), CallStatus.Ongoing);
            SendCall(call, call.Other(leg), new JSONCallUnholdedResponse(), CallStatus.Ongoing);
            PushPhoneStatus();
        }

        /// <summary>
        /// Hands the transferring user's side of a call to another number, which then rings and
        /// answers; "transfered" is "0" when the number is busy or missing.
        /// </summary>
        private void Transfer(CtiSession session, JSONCall request)
        {
            CtiLeg mine;
            CtiCall call = FindCall(request.MyChannel, out mine);
            if (call == null || call.Parked)
            {
                return;
            }
            bool done = !string.IsNullOrEmpty(request.TransferTo) && !Busy(request.TransferTo);
            var transfered = new JSONCallTransferedResponse();
            transfered.Body = CallFor(call, mine, CallStatus.Transferred);
            transfered.Body.TransferTo = request.TransferTo;
            transfered.Body.TransferType = request.TransferType;
            transfered.Body.Transfered = done ? "1" : "0";
            Send(session, transfered);
            if (!done)
            {
                return;
            }
            var leg = NewLeg(request.TransferTo);
            call.Replace(mine, leg);
            call.Ringing = leg;
            SendCall(call, call.Other(leg), new JSONCallTransferedResponse(), CallStatus.Transferred);
            SendCall(call, leg, new JSONCallRingingResponse(), CallStatus.RingingIn);
            ScheduleAnswer(call);
            PushPhoneStatus();
        }

        #endregion
    }
}
