/*
 * Three private queries find one missed-call row for an OS user, returning null when none matches.
 * Each joins MissedCalls to ChatUsers on both user id and CTI user id, so a row counts only when
 * both ids match the same user with that SOUser.
 */
using System;
using System.Linq;
using System.Data.Objects;
using System.Data.Objects.DataClasses;
using System.Data.SqlClient;
using BridaTix.LocalStore.Models;
using BridaTix.Common.ViewModels;
using BridaTix.Common;
using BridaTix.Common.Models;
namespace BridaTix.LocalStore {
    public partial class Repository : IDisposable {

        /// <summary>
        /// A cdrID of 0 never matches, because the query excludes rows whose CdrID is 0.
        /// </summary>
        private MissedCall GetMissedCallEntry(string osUser, int cdrID) {
            EnsureDBConnected();

            return (from e in _db.MissedCalls
                              join u in _db.ChatUsers on new { UserId = e.UserId, CTIUserID = e.CTIUserID } equals new { UserId = u.Id, CTIUserID = u.CTIUserID }
                              where u.SOUser == osUser && e.CdrID == cdrID && e.CdrID != 0
                              select e).FirstOrDefault();
        }

        /// <summary>
        /// Only rows with CdrID 0 and the same CallerID qualify. The one with the earliest CallDate
        /// wins.
        /// </summary>
        private MissedCall GetMissedCallUnfetchedBestMatch(string osUser, CallHistoryItemViewModel callInfo) {
            EnsureDBConnected();

            return (from e in _db.MissedCalls
                              join u in _db.ChatUsers on new { UserId = e.UserId, CTIUserID = e.CTIUserID } equals new { UserId = u.Id, CTIUserID = u.CTIUserID }
                              where u.SOUser == osUser && e.CdrID == 0 && e.CallerID == callInfo.CallerID
                              orderby e.CallDate
                              select e ).FirstOrDefault();
        }

        /// <summary>
        /// Returns the row with the highest CdrID.
        /// </summary>
        private IHistoryCall GetLastMissedCall(string osUser) {
            return (from e in _db.MissedCalls
                              join u in _db.ChatUsers on new { UserId = e.UserId, CTIUserID = e.CTIUserID } equals new { UserId = u.Id, CTIUserID = u.CTIUserID }
                              where u.SOUser == osUser
                              orderby e.CdrID descending
                              select e).FirstOrDefault();
        }
    }
}
