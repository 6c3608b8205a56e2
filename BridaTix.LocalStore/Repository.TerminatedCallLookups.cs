/*
 * Reads terminated-call records for one operating-system user from the local store, pairing each
 * call with a chat user on both user id and CTI user id. A shared query builder applies the user,
 * call type and optional date bounds, newest first. The list method then pages that query, and the
 * single-entry method looks up one record by CDR id. Both fetch methods call EnsureDBConnected
 * before querying _db.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BridaTix.LocalStore.Models;
using System.Data.EntityClient;
using System.Data;

namespace BridaTix.LocalStore
{
    public partial class Repository : IDisposable
    {

        /// <summary>
        /// Both date bounds are inclusive, and a null bound is skipped, so passing neither returns
        /// calls from all dates.
        /// </summary>
        private IQueryable<TerminatedCall> GetTerminatedCallsQueryable(string osUser, string callType, DateTime? fromDate = null, DateTime? toDate = null)
        {
            return _db.TerminatedCalls
                .Join(_db.ChatUsers, e => new { e.UserId, e.CTIUserID }, u => new { UserId = u.Id, u.CTIUserID }, (e, u) => new { e, u })
                .Where(n => n.u.SOUser == osUser && n.e.CallType == callType
                && (!fromDate.HasValue || n.e.CallDate >= fromDate) && (!toDate.HasValue || n.e.CallDate <= toDate))
                .OrderByDescending(m => m.e.CallDate)
                .Select(xm => xm.e);
        }

        private List<TerminatedCall> GetTerminatedCallsEntries(string osUser,string callType,int maxResults=0,int page=0, DateTime? fromDate = null, DateTime? toDate = null)
        {
            EnsureDBConnected();
            IQueryable<TerminatedCall> entries = GetTerminatedCallsQueryable(osUser,callType, fromDate, toDate); {
                
                // With maxResults 0 or less, paging is ignored and every match is returned; page 0
                // or less means the first page. Example: maxResults 20 and page 3 skip 40 rows and
                // take 20.
                if (maxResults > 0)
                    if (page <= 0)
                    {
                        entries = entries.Take(maxResults);
                    }
                    else
                    {
                        entries = entries.Skip((page - 1) * maxResults).Take(maxResults);
                    }
            } 
            return entries.ToList<TerminatedCall>();
        }
        private TerminatedCall GetTerminatedCallEntry(string osUser, int cdrID)
        {
            EnsureDBConnected();
            IQueryable<TerminatedCall> entries = _db.TerminatedCalls
                   .Join(_db.ChatUsers, e => new { e.UserId, e.CTIUserID }, u => new { UserId = u.Id, u.CTIUserID }, (e, u) => new { e, u })
                   .Where(n => n.u.SOUser == osUser && n.e.CdrID == cdrID && n.e.CdrID != 0)
                   .Select(xm => xm.e);
            return entries.FirstOrDefault<TerminatedCall>();
        }
    }
}
