/*
 * Holds plain event-argument types for fax, call-history, missed-call and managed-number events;
 * unlike the routed args, none derives from an event-args base class. Each list-valued property
 * starts as an empty collection, so a listener can enumerate it without a null check unless a
 * raiser assigns null through the setter.
 */
using BridaTix.Common;
using BridaTix.Common.ViewModels;
using BridaTix.Client.ViewModels;
using System;
using System.Collections.Generic;
using System.Windows;

namespace BridaTix.Client
{
    public class FaxesListEventArgs
    {
        /// <summary>
        /// Starts as an empty page list rather than null.
        /// </summary>
        private PageListViewModel<FaxViewModel> _faxes = new PageListViewModel<FaxViewModel>();

        public PageListViewModel<FaxViewModel> FaxesList
        {
            get
            {
                return _faxes;
            }
            set
            {
                _faxes = value;
            }
        }
    }

    /// <summary>
    /// Pairs a fax with the file action to perform on it.
    /// </summary>
    public class FaxEventArgs
    {
        public FaxViewModel FaxInfo
        {
            get;
            set;
        }
        public FileActionType ActionType
        {
            get;
            set;
        }
    }

    public class FaxSendersEventArgs
    {
        private List<FaxSenderViewModel> _senders = new List<FaxSenderViewModel>();

        public List<FaxSenderViewModel> Senders
        {
            get
            {
                return _senders ;
            }
            set
            {
                _senders = value;
            } 
        }
    }

    public class FaxNumbersListEventArgs
    {
        private List<FaxNumbersViewModel> _numbers = new List<FaxNumbersViewModel>();

        public List<FaxNumbersViewModel> FaxNumbers
        {
            get
            {
                return _numbers;
            }
            set
            {
                _numbers = value;
            }
        }
    }

    /// <summary>
    /// The call type is passed as a plain string, not an enum, so values are not checked here.
    /// </summary>
    public class CallHistoryListEventArgs
    {
        public String CallType
        {
            get;
            set;
        }
    }

    /// <summary>
    /// The missed-call count to show; no range is enforced.
    /// </summary>
    public class MissedCallsNotificationEventArgs
    {
        public int MissedCalls
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Holds the managed numbers as plain strings, starting empty.
    /// </summary>
    public class ManagedNumbersListEventArgs
    {
        private List<String> _numbers = new List<String>();

        public List<String> Numbers
        {
            get
            {
                return _numbers;
            }
            set
            {
                _numbers = value;
            }
        }
    }

    /// <summary>
    /// Carries no data; it only marks that address book entries changed.
    /// </summary>
    public class AddressBookEntriesArgs
    {}
}
