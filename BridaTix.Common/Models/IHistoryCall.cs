/*
 * One call-history record: caller, called, date, duration as text, CdrID, and read-only forwarded,
 * busy and internal flags.
 */
using System;

namespace BridaTix.Common.Models
{
    public interface IHistoryCall
    {
        string CallerID { get; set; }

        string CalledID { get; set; }

        DateTime CallDate { get; set; }

        string Duration { get; set; }

        int CdrID { get; set; }

        bool IsForwarded { get; }

        bool IsBusy { get; }

        bool IsInternal { get; }

        string CallType { get; set; }
    }
}
