/*
 * Search panel for a call list. It reads a number from a text box, a date range from two pickers
 * and a call type, and reports them through bubbling routed events. Search raises CallListSearch
 * with all four criteria. ClearSearch empties both dates, plays the CollapseDisplay storyboard
 * while the collapse button is visible, and raises CallListSearchCleared carrying only the call
 * type. CallTypeSelected has no control behind it, so it holds whatever value the owner last
 * assigned.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace BridaTix.Client.UserControls
{
    /// <summary>
    /// Interaction logic for CallSearchControl.xaml
    /// </summary>
    public partial class CallSearchControl : UserControl
    {
        /// <summary>
        /// Both events use the CallListSearchHandler delegate and bubble, so a single ancestor can
        /// listen for both search and clear from this control.
        /// </summary>
        public static readonly RoutedEvent
            CallListSearchEvent = EventManager.RegisterRoutedEvent("CallListSearch",
                                                           RoutingStrategy.Bubble, typeof (RoutedEvents.CallListSearchHandler),
                                                           typeof (CallSearchControl)),
            CallListSearchClearedEvent = EventManager.RegisterRoutedEvent("CallListSearchCleared",
                                                           RoutingStrategy.Bubble, typeof (RoutedEvents.CallListSearchHandler),
                                                           typeof (CallSearchControl));

        public event RoutedEvents.CallListSearchHandler CallListSearch
        {
            add { AddHandler(CallListSearchEvent, value); }
            remove { RemoveHandler(CallListSearchEvent, value); }
        }

        public event RoutedEvents.CallListSearchHandler CallListSearchCleared
        {
            add { AddHandler(CallListSearchClearedEvent, value); }
            remove { RemoveHandler(CallListSearchClearedEvent, value); }
        }

        /// <summary>
        /// Backed by the TxtSearchFax text box; Search sends this text as the Number criterion.
        /// </summary>
        public string ManagedText
        {
            get { return TxtSearchFax.Text; }
            set { TxtSearchFax.Text = value; }
        }

        /// <summary>
        /// Null when no date is picked, and that null is passed on unchanged in the search
        /// arguments.
        /// </summary>
        public DateTime? FromDate
        {
            get { return DtpSearchDateFrom.SelectedDate; }
            set { DtpSearchDateFrom.SelectedDate = value; }
        }

        public DateTime? ToDate
        {
            get { return DtpSearchDateTo.SelectedDate; }
            set { DtpSearchDateTo.SelectedDate = value; }
        }

        /// <summary>
        /// Not bound to any control here; it is sent as CallType by both Search and ClearSearch.
        /// </summary>
        public String CallTypeSelected { get; set; }

        public CallSearchControl()
        {
            InitializeComponent();
        }

        public void Search()
        {
            // Unset pickers give null dates, so listeners must treat a null FromDate or ToDate as
            // an open range bound.
            CallListSearchEventArgs args = new CallListSearchEventArgs(CallListSearchEvent);
            args.Number = this.ManagedText;
            args.FromDate = this.FromDate;
            args.ToDate = this.ToDate;
            args.CallType = this.CallTypeSelected;
            RaiseEvent(args);
        }

        public void ClearSearch()
        {
            DtpSearchDateFrom.SelectedDate = null;
            DtpSearchDateTo.SelectedDate = null;
            // The animation runs only while BtnCollapse is visible. FindResource throws if the key
            // is missing, and the null check covers a resource that is not a Storyboard.
            if (BtnCollapse.IsVisible)
            {
                Storyboard storyboard = FindResource("CollapseDisplay") as Storyboard;
                if (storyboard != null)
                    storyboard.Begin();
            }
            // The cleared event carries only CallType, and the search text is not cleared, so
            // ManagedText keeps its value.
            CallListSearchEventArgs args = new CallListSearchEventArgs(CallListSearchClearedEvent);
            args.CallType = this.CallTypeSelected;
            RaiseEvent(args);
        }

        private void BtnSearch_Click(object sender, RoutedEventArgs e)
        {
            Search();
        }
        private void BtnClearSearch_Click(object sender, RoutedEventArgs e)
        {
            ClearSearch();
        }

        private void BtnCollapse_Click(object sender, RoutedEventArgs e)
        {
            // Collapsing resets both dates like ClearSearch does, but it raises no event and
            // leaves the search text alone.
            DtpSearchDateFrom.SelectedDate = null;
            DtpSearchDateTo.SelectedDate = null;
        }


    }
}
