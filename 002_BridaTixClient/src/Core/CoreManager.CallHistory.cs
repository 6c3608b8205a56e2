using System;
using System.Collections.Generic;
using BridaTix.Client;
using BridaTix.Common;
using BridaTix.Common.JSON;
using BridaTix.Common.Types;
using BridaTix.Common.ViewModels;

namespace BridaTix.Core
{
    /// <summary>
    /// Call history: new CDRs after the last one the store knows are fetched from the web API and registered
    /// in the store, which the lists read back; missed calls are counted for the tray notifier.
    /// </summary>
    public partial class CoreManager
    {
        private readonly MTObservableCollection<CallHistoryItemViewModel> _callsHistory = new MTObservableCollection<CallHistoryItemViewModel>();

        public MTObservableCollection<CallHistoryItemViewModel> CallsHistory { get { return _callsHistory; } }

        public event EventHandler<MissedCallsNotificationEventArgs> MissedCallsNotification;

        /// <summary>
        /// Fetches the calls of the type newer than the last one the store knows, registers them, shows the
        /// type's calls and counts the missed ones.
        /// </summary>
        public void RefreshCallHistory(string callType)
        {
            var fields = new CallListRequestFields { CallType = callType, Number = ConnectedUser.ExtNum, LastCdrID = CoLocalStore.GetLastKnownCdr(OSUser, callType) };
            JSONAPIGetCdrDetailsListResponse response = _api.GetLastCallsHistory(fields);
            if (response != null && response.Body != null && response.Body.CallList != null)
            {
                foreach (JSONAPICdrCallList cdr in response.Body.CallList)
                {
                    cdr.CallType = callType;
                    var item = new CallHistoryItemViewModel(cdr);
                    if (callType == "missed")
                        CoLocalStore.RegisterMissedCall(OSUser, item, false);
                    else
                        CoLocalStore.RegisterTerminatedCall(OSUser, item, false);
                }
            }
            SearchCalls(null, callType, null, null);
            MissedCallsNotification?.Invoke(this, new MissedCallsNotificationEventArgs { MissedCalls = CoLocalStore.GetMissedCallsCount(OSUser) });
        }

        /// <summary>
        /// A number or dates ask the web API (the answer comes back on another thread); otherwise the store
        /// gives the calls of the type.
        /// </summary>
        public void SearchCalls(string number, string callType, DateTime? fromDate, DateTime? toDate)
        {
            var fields = new CallListRequestFields { CallType = callType ?? "", Number = number ?? "" };
            if (fromDate.HasValue) fields.DateFrom = DateUtility.DateFormatNumbersOnlyDate(fromDate.Value);
            if (toDate.HasValue) fields.DateTo = DateUtility.DateFormatNumbersOnlyDate(toDate.Value);
            if (!string.IsNullOrEmpty(number) || fromDate.HasValue || toDate.HasValue)
            {
                _api.GetCallListAsync(fields);
                return;
            }
            ShowCalls(CoLocalStore.GetCalls(OSUser, fields));
        }

        private void ShowCalls(IEnumerable<CallHistoryItemViewModel> calls)
        {
            _callsHistory.Clear();
            foreach (var call in calls)
                _callsHistory.Add(call);
        }

        private void OnCallListReceived(JSONAPIGetCdrDetailsListResponse response)
        {
            var calls = new List<CallHistoryItemViewModel>();
            if (response.Body != null && response.Body.CallList != null)
                foreach (JSONAPICdrCallList cdr in response.Body.CallList)
                {
                    cdr.CallType = response.Body.CallType;
                    calls.Add(new CallHistoryItemViewModel(cdr));
                }
            ShowCalls(calls);
        }
    }
}
