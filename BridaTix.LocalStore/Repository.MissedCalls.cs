/*
 * Stores and looks up a user's missed and terminated call records in the local database, finding
 * them through the chat user linked to the OS user. Incoming call details either update an
 * existing record, found by CDR ID or by the best match among records whose CDR ID is still 0, or
 * create a new record. Most public methods call EnsureDBConnected before querying. The IsShown
 * flag on missed calls decides which ones count as new, and ResetMissedCalls clears that state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using BridaTix.Common.Models;
using BridaTix.LocalStore.Models;
using System.Data.EntityClient;
using System.Data.Objects;
using BridaTix.Common.ViewModels;

namespace BridaTix.LocalStore
{
    public partial class Repository : IDisposable
    {
        /// <summary>
        /// The caller number is compared only when the call type is not "out", and the called
        /// number only when it is not "in". So for an "in" call only CallerID must match, and for
        /// any other type except "out" both numbers must match.
        /// </summary>
        private TerminatedCall GetTerminatedCallUnfetchedBestMatch(string osUser, CallHistoryItemViewModel callInfo)
        {
            EnsureDBConnected();
            // Select the oldest call of the OS user that has no CDR yet,
            // with the same call type and matching caller/called numbers
            var query = (from e in _db.TerminatedCalls
                         join u in _db.ChatUsers on new { UserId = e.UserId, CTIUserID = e.CTIUserID } 
                                                 equals new { UserId = u.Id, CTIUserID = u.CTIUserID }
                         where ((u.SOUser == osUser) &&
                                (e.CdrID == 0) &&
                                (e.CallType == callInfo.CallType) &&
                                ((callInfo.CallType == "out") || (e.CallerID == callInfo.CallerID)) &&
                                ((callInfo.CallType == "in") || (e.CalledID == callInfo.CalledID)))
                         orderby e.CallDate
                         select e);
            // Returns null when no call of this type is still waiting for its CDR.
            return query.FirstOrDefault();
        }

        /// <summary>
        /// Does not connect to the database itself, so it relies on the caller having done so, as
        /// GetLastKnownCdr does. The highest CdrID of the given type is taken as the last one.
        /// </summary>
        private IHistoryCall GetLastTerminatedCall(string osUser, string callType)
        {
            var query = (from e in _db.TerminatedCalls
                         join u in _db.ChatUsers on new { UserId = e.UserId, CTIUserID = e.CTIUserID }
                                                 equals new { UserId = u.Id, CTIUserID = u.CTIUserID }
                         where ((u.SOUser == osUser) && (e.CallType == callType))
                         orderby e.CdrID descending
                         select e);
            return query.FirstOrDefault();
        }

        public string GetLastKnownCdr(string osUser, string callType)
        {
            EnsureDBConnected();
            try
            {
                IHistoryCall result;
                // Busy calls are kept with missed calls, so both types are looked up in the missed
                // call records.
                switch (callType)
                {
                    case "missed":
                    case "busy":
                        result = GetLastMissedCall(osUser);
                        break;
                    default:
                        result = GetLastTerminatedCall(osUser, callType);
                        break;
                }
                if (result != null)
                    return result.CdrID.ToString();
            }
            catch { }
            // Reached both when no record exists and when any exception was swallowed above, so
            // callers get "1" in either case.
            return "1";
        }

        public int GetMissedCallsCount(string osUser)
        {
            EnsureDBConnected();
            var query = GetMissedCallsQueryable(osUser, true);
            return query.Count();
        }

        public List<CallHistoryItemViewModel> GetLatestMissedCalls(string osUser, int maxNumber)
        {
            var list = new List<CallHistoryItemViewModel>();
            var calls = GetMissedCallsEntries(osUser, false, maxNumber, 0);
            foreach (var call in calls)
            {
                var item = new CallHistoryItemViewModel(call);
                list.Add(item);
            }
            return list;
        }

        public void RegisterMissedCall(string osUser, CallHistoryItemViewModel callInfo, bool forceInsert)
        {
            EnsureDBConnected();
            // A record already stored under this CDR is left as it is; only a best match or a new
            // record gets the received details.
            var call = GetMissedCallEntry(osUser, callInfo.CdrID);
            if ((call == null) && !forceInsert)
            {
                // no entry with this CDR: try a not yet fetched call with the same details
                call = GetMissedCallUnfetchedBestMatch(osUser, callInfo);
                if (call != null)
                {
                    // update the matched call with the received details
                    call.CdrID = callInfo.CdrID;
                    call.CallDate = callInfo.CallDate;
                    call.IsInternal = callInfo.IsInternal;
                    // Null or empty numbers and durations are stored as empty strings, never as
                    // null.
                    call.CalledID = string.IsNullOrEmpty(callInfo.CalledID) ? "" : callInfo.CalledID;
                    call.CallerID = string.IsNullOrEmpty(callInfo.CallerID) ? "" : callInfo.CallerID;
                    call.Duration = string.IsNullOrEmpty(callInfo.CallDuration) ? "" : callInfo.CallDuration;
                    call.IsBusy = callInfo.IsBusy;
                    call.IsForwarded = callInfo.IsForwarded;
                    call.CallType = callInfo.IsBusy ? "busy" : "missed";
                    SaveChanges();
                }
            }
            // Reached when no record has this CDR and either forceInsert was set or no unfetched
            // match was found.
            if (call == null)
            {
                // register a new missed call
                var currentUser = GetCurrentChatUser(osUser);
                call = new MissedCall();
                call.Owner = currentUser;
                call.CdrID = callInfo.CdrID;
                call.CTIUserID = currentUser.CTIUserID;
                call.CallDate = callInfo.CallDate;
                call.IsInternal = callInfo.IsInternal;
                call.CalledID = string.IsNullOrEmpty(callInfo.CalledID) ? "" : callInfo.CalledID;
                call.CallerID = string.IsNullOrEmpty(callInfo.CallerID) ? "" : callInfo.CallerID;
                call.Duration = string.IsNullOrEmpty(callInfo.CallDuration) ? "" : callInfo.CallDuration;
                call.IsBusy = callInfo.IsBusy;
                call.IsForwarded = callInfo.IsForwarded;
                call.CallType = callInfo.IsBusy ? "busy" : "missed";
                // A new record starts as not shown, so IsMissedCallNew reports it as new until
                // ResetMissedCalls marks it shown.
                call.IsShown = false;
                call.Notes = "";
                SaveChanges();
            }
        }

        public bool ResetMissedCalls(string osUser)
        {
            EnsureDBConnected();
            var calls = GetMissedCallsEntries(osUser, true, 0, 0);
            foreach (var call in calls)
            {
                call.IsShown = true;
            }
            // All flags are saved in a single SaveChanges call after the loop.
            var result = SaveChanges();
            // True only when SaveChanges returns a positive number, so it is false when there was
            // nothing to mark.
            return result > 0;
        }

        public bool IsMissedCallNew(string osUser, int cdrID)
        {
            EnsureDBConnected();
            var call = GetMissedCallEntry(osUser, cdrID);
            // An unknown CDR is reported as not new rather than raising an error.
            if (call == null)
                return false;
            return !call.IsShown;
        }
    }
}
