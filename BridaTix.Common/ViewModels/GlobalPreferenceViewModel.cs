/*
 * Plain settable fields for one global preference row, including an IsChecked flag; none of them
 * raises a change notification.
 */
namespace BridaTix.Common.ViewModels
{
    public class GlobalPreferenceViewModel
    {
        #region Properties
        public string PrefKey { get; set; }
        public string HashKey { get; set; }
        public string PrefValue { get; set; }
        public string Shortcut { get; set; }
        public bool IsChecked { get; set; }
        #endregion //Properties

    }
}
