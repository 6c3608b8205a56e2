/*
 * RefreshCallHistory asks the web API once per call type, stores each answer as missed or
 * terminated calls, then rebuilds the list from the store and raises MissedCallsNotification with
 * the store's count. SearchCalls has two paths. With no number and no dates it reads the store at
 * once. Otherwise it sends an asynchronous web API request, and OnCallListReceived fills the list
 * when the answer arrives. Both paths end in ShowCalls, which replaces the whole CallsHistory
 * collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BridaTix.Client;
using BridaTix.Client.ViewModels;
using BridaTix.Common;
using BridaTix.Common.JSON;
using BridaTix.Common.Types;
using BridaTix.Common.ViewModels;

namespace BridaTix.Core
{
    /// <summary>
    /// Call history: the calls newer than the last one the store knows are fetched from the web API and
    /// registered in the store, which the call list reads back; missed calls are counted for the tray
    /// notifier. A call type of null stands for all of them.
    /// </summary>
    public partial class CoreManager
    {
        /// <summary>
        /// The types walked when no single type is given; each is sent as the web API's call type
        /// and used as the store's key for its last known record.
        /// </summary>
        private static readonly string[] CALL_TYPES = { "in", "out", "missed" };

        private readonly MTObservableCollection<CallListItem> _callsHistory = new MTObservableCollection<CallListItem>();

        public MTObservableCollection<CallListItem> CallsHistory { get { return _callsHistory; } }

        public event EventHandler<MissedCallsNotificationEventArgs> MissedCallsNotification;

        public void RefreshCallHistory(string callType)
        {
            // A null or empty callType walks all three types; any other value asks only for that
            // one.
            foreach (string type in string.IsNullOrEmpty(callType) ? CALL_TYPES : new[] { callType })
            {
                var fields = new CallListRequestFields { CallType = type, Number = ConnectedUser.ExtNum, LastCdrID = LocalStore.GetLastKnownCdr(OSUser, type) };
                JSONAPIGetCdrDetailsListResponse response = _api.GetLastCallsHistory(fields);
                // A missing answer or call list skips only this type; the others are still fetched
                // and stored.
                if (response == null || response.Body == null || response.Body.CallList == null)
                    continue;
                foreach (JSONAPICdrCallList cdr in response.Body.CallList)
                {
                    // Each record is tagged with the type that was asked for before it is wrapped
                    // and registered.
                    cdr.CallType = type;
                    var item = new CallHistoryItemViewModel(cdr);
                    // Only the "missed" type goes to the missed calls; "in" and "out" records are
                    // registered as terminated calls.
                    if (type == "missed")
                        LocalStore.RegisterMissedCall(OSUser, item, false);
                    else
                        LocalStore.RegisterTerminatedCall(OSUser, item, false);
                }
            }
            // No number and no dates take SearchCalls' store path, so the list shows the calls
            // just stored, for the same type or types.
            SearchCalls(null, callType, null, null);
            // The count is read after the loop, so it includes the missed calls fetched above.
            MissedCallsNotification?.Invoke(this, new MissedCallsNotificationEventArgs { MissedCalls = LocalStore.GetMissedCallsCount(OSUser) });
        }

        /// <summary>
        /// A number or dates ask the web API (its answer comes back on another thread); otherwise the store
        /// gives the calls.
        /// </summary>
        public void SearchCalls(string number, string callType, DateTime? fromDate, DateTime? toDate)
        {
            // Null number or type become empty strings in the request fields.
            var fields = new CallListRequestFields { CallType = callType ?? "", Number = number ?? "" };
            if (fromDate.HasValue) fields.DateFrom = DateUtility.DateFormatNumbersOnlyDate(fromDate.Value);
            if (toDate.HasValue) fields.DateTo = DateUtility.DateFormatNumbersOnlyDate(toDate.Value);
            // A number or either date sends the asynchronous request and returns at once;
            // CallsHistory is left as it is until OnCallListReceived handles the answer.
            if (!string.IsNullOrEmpty(number) || fromDate.HasValue || toDate.HasValue)
            {
                _api.GetCallListAsync(fields);
                return;
            }
            var calls = new List<CallHistoryItemViewModel>();
            // On the store path each type is read separately and merged, e.g. "in", "out" and
            // "missed" lists joined and then ordered newest first by CallDate.
            foreach (string type in string.IsNullOrEmpty(callType) ? CALL_TYPES : new[] { callType })
            {
                fields.CallType = type;
                calls.AddRange(LocalStore.GetCalls(OSUser, fields));
            }
            ShowCalls(calls.OrderByDescending(c => c.CallDate));
        }

        private void ShowCalls(IEnumerable<CallHistoryItemViewModel> calls)
        {
            // The list is cleared before it is filled, so each search replaces the shown calls
            // rather than adding to them.
            _callsHistory.Clear();
            foreach (var call in calls)
                _callsHistory.Add(new CallListItem { ID = call.CdrID, Call = call });
        }

        private void OnCallListReceived(JSONAPIGetCdrDetailsListResponse response)
        {
            var calls = new List<CallHistoryItemViewModel>();
            // An answer without body or call list leaves the list empty.
            if (response.Body != null && response.Body.CallList != null)
                foreach (JSONAPICdrCallList cdr in response.Body.CallList)
                {
                    // Every record takes the call type of the answer as a whole.
                    cdr.CallType = response.Body.CallType;
                    calls.Add(new CallHistoryItemViewModel(cdr));
                }
            ShowCalls(calls);
        }
    }
}
